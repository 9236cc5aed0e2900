/*
 * Keeps PSTN device configurations as one named collection under "SIPTrunkSettings", keyed by each
 * config's ID, and is exported through MEF as ISIPTrunkConfigStore. Each add, remove and change is
 * logged before the base handler runs. Once loading finishes, entries with no ID are dropped.
 * Configs can also be looked up by username.
 */
using VeltaBex.Config.SIPTrunk;
using GarmeNia;
using GarmeNia.Settings;
using TalveRia.Log;
using System.Linq;

namespace TalveRia.Config
{
    [System.ComponentModel.Composition.Export(typeof(ISIPTrunkConfigStore))]
    class SIPTrunkConfigStore : BaseCollectionConfigStore<PSTNConfig>, ISIPTrunkConfigStore
    {
        #region Public methods
        /// <summary>
        /// Returns the first config, in GetAll order, whose Username equals the argument exactly
        /// (case-sensitive); returns null when none matches. If several configs share a username,
        /// only the first is found.
        /// </summary>
        public PSTNConfig GetExtensionInfoByUsername(string username)
        {
            return GetAll().Where(item => item.Username == username).FirstOrDefault();
        }

        #endregion Public methods

        #region Protected methods

        protected override string LoggerName
        {
            get { return GetType().ToString(); }
        }

        protected override string ConfigName
        {
            get { return "SIPTrunkSettings"; }
        }

        protected override string GetId(PSTNConfig config)
        {
            return config.ID;
        }

        protected override void OnConfigurationAdded(PSTNConfig config)
        {
            Logger.LogWithCode(LogCodes.InfoConfigAdded, config.Description, config.ID);
            base.OnConfigurationAdded(config);
        }

        protected override void OnConfigurationRemoved(PSTNConfig config)
        {
            Logger.LogWithCode(LogCodes.InfoConfigurationRemoved, config.ID);
            base.OnConfigurationRemoved(config);
        }

        protected override void OnConfigurationModified(PSTNConfig oldConfig, PSTNConfig newConfig)
        {
            Logger.LogWithCode(LogCodes.InfoConfigurationModified, newConfig.ID);
            base.OnConfigurationModified(oldConfig, newConfig);
        }

        /// <summary>
        /// Entries with a null or empty ID are removed because GetId keys the collection on ID. One
        /// warning is logged however many entries were removed, and none is logged when the count
        /// is zero.
        /// </summary>
        protected override void OnLoaded()
        {
            var rows = RemoveWhere(config => string.IsNullOrEmpty(config.ID));
            if (rows != 0)
            {
                Logger.LogWithCode(LogCodes.WarnInvalidConfigRemoved);
            }
        }

        #endregion Protected methods
    }
}
