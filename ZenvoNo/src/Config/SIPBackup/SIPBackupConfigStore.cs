using System.Collections.Generic;
using System.Linq;
using GarmeNia.Settings;
using log4net;
using System.ComponentModel.Composition;

namespace ZenvoNo.Config.SIPBackup
{
    /// <summary>
    /// Entries are keyed by ExtensionID, so one extension holds at most one backup.
    /// </summary>
    [Export(typeof(ISIPBackupConfigStore))]
    class SIPBackupConfigStore : BaseCollectionConfigStore<SIPBackupConfig>, ISIPBackupConfigStore
    {

        protected override string LoggerName
        {
            get { return "ZenvoNo.Config.SIPBackup.SIPBackupConfigStore"; }
        }

        protected override string ConfigName { get { return "SIPBackup"; } }

        /// <summary>
        /// Gets the id from the SIPExtensionBackupConfig.
        /// </summary>
        /// <param name="config">The config.</param>
        /// <returns></returns>
        protected override string GetId(SIPBackupConfig config)
        {
            return config.ExtensionID;
        }

        /// <summary>
        /// Saves the specified configurations all at once.
        /// </summary>
        /// <param name="configs">The configs to save.</param>
        public void Save(IEnumerable<SIPBackupConfig> configs)
        {
            // Clear and AddAll run under one lock, so no other locked operation sees the store
            // half replaced.
            lock (Sync)
            {
                // The whole set is replaced: extensions missing from configs lose their backup.
                Clear(true);
                AddAll(configs, true);
            }
        }
    }
}
