using System.Collections.Generic;
using System.Linq;
using PridaRa.Config;
using BrireRex.Log;
using GarmeNia;
using GarmeNia.Settings;
using System.ComponentModel.Composition;

namespace BrireRex.Config
{
    /// <summary>
    /// Implements SMS config store.
    /// </summary>
    [Export(typeof(ISmsConfigStore))]
    [Export(typeof(SmsConfigStore))]
    class SmsConfigStore : BaseCollectionConfigStore<ConfigDriverBase>, ISmsConfigStore
    {
        #region Public constants

        /// <summary>
        /// Defines the configname of the configstore
        /// </summary>
        public const string Name = "SmsSettings";

        #endregion

        #region Protected overridden methods

        /// <summary>
        /// Gets the name of the SMS config
        /// </summary>
        protected override string ConfigName
        {
            get { return Name; }
        }
        /// <summary>
        /// Gets the name of the logger
        /// </summary>
        protected override string LoggerName
        {
            get { return "BrireRex.Config.SmsConfigStore"; }
        }

        protected override string GetId(ConfigDriverBase config)
        {
            return config.ID;
        }

        protected override void OnConfigurationAdded(ConfigDriverBase config)
        {
            // Logs the driver ID before the base class raises the event, so the log entry comes
            // before any handler's work.
            Logger.LogWithCode(LogCodes.DebugAddDriverToConfig,config.ID);
            base.OnConfigurationAdded(config);
        }

        protected override void OnConfigurationRemoved(ConfigDriverBase config)
        {
            Logger.LogWithCode(LogCodes.DeburRemovedDriverFromConfig, config.ID);
            base.OnConfigurationRemoved(config);
        }

        #endregion



        /// <summary>
        /// Replaces an existing driver config and saves the settings without raising events
        /// </summary>
        /// <param name="configDriverBase"></param>
        internal void ModifyDriverConfigWithOutEvent(ConfigDriverBase configDriverBase)
        {
            
            lock (Sync)
            {

                // Configs are matched by ID rather than by reference, so a new instance with the
                // same ID replaces the stored one.
                ConfigDriverBase toModify = Settings.Elements.FirstOrDefault(item => GetId(configDriverBase) == GetId(item));
                // An unknown ID is ignored: nothing is added and nothing is saved.
                if (toModify != null)
                {
                    Settings.Elements.Remove(toModify);
                    // Removing first makes room for a new instance with the same ID even if the
                    // set compares configs by ID.
                    Settings.Elements.Add(configDriverBase);
                    base.SaveSettings();
                }
              
            }
        }
    }
}
