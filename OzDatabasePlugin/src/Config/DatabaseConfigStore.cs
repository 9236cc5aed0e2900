/*
 * Exports through MEF the single store for every DatabaseConfig, whatever its subclass, under the
 * settings name "DatabaseSettings". Each entry is identified by its ID. The add and remove hooks
 * write a debug log line with the task and the data source name, then hand over to the base store.
 */
using System.ComponentModel.Composition;
using OzDatabasePlugin.Log;
using GarmeNia;
using GarmeNia.Log;
using GarmeNia.Settings;

namespace OzDatabasePlugin.Config
{
    [Export(typeof (IDatabaseConfigStore))]
    internal class DatabaseConfigStore : BaseCollectionConfigStore<DatabaseConfig>, IDatabaseConfigStore
    {
        protected override string LoggerName
        {
            get { return typeof (DatabaseConfigStore).FullName; }
        }

        protected override string ConfigName
        {
            get { return "DatabaseSettings"; }
        }

        /// <summary>
        /// Because ID is the identifier, two configs with the same ID compete for one entry even
        /// when their subclasses differ.
        /// </summary>
        protected override string GetId(DatabaseConfig config)
        {
            return config.ID;
        }

        /// <summary>
        /// The log line is written before the base call, so it appears even if the base handling
        /// then throws.
        /// </summary>
        protected override void OnConfigurationAdded(DatabaseConfig config)
        {
            Logger.LogWithCode(LogCodes.DebugAddConfiguration, config.Task, config.DataSource.ToString());
            base.OnConfigurationAdded(config);
        }

        protected override void OnConfigurationRemoved(DatabaseConfig config)
        {
            Logger.LogWithCode(LogCodes.DebugRemoveConfiguration, config.Task, config.DataSource.ToString());
            base.OnConfigurationRemoved(config);
        }
    }
}
