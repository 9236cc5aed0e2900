/*
 * Stores SIP extension configurations by extending the shared user extension store base, and is
 * MEF-exported as ISIPExtensionConfigStore. Its overrides only add coded log entries and then hand
 * on to the base, which does the actual storing. Adding and modifying an extension log to a
 * per-extension logger built from its ID. Adding and removing also log to the store's own Logger.
 */
using log4net;
using GarmeNia;
using VeltaBex.Config.SIP;
using VeltaBex.Config.User;
using System.ComponentModel.Composition;

namespace ZenvoNo.Config
{
    [Export(typeof(ISIPExtensionConfigStore))]
    class SIPExtensionConfigStore : AbstractUserExtensionConfigStore<SIPExtensionInfo>, ISIPExtensionConfigStore
    {
        /// <summary>
        /// Public constant that ConfigName returns.
        /// </summary>
        public const string Name = "ExtensionSettings";

        protected override string ConfigName
        {
            get { return Name; }
        }

        protected override string LoggerName
        {
            get { return "ZenvoNo.Config.SIPExtensionConfigStore"; }
        }
        protected override void OnConfigurationAdded(SIPExtensionInfo config)
        {
            GetExtensionLogger(config.ID).LogWithCode(VeltaBex.Log.PBXLogCodes.EXTENSION_ADDED, config.ID);

            Logger.LogWithCode(VeltaBex.Log.PBXLogCodes.EXTENSION_CFG_ADDED, config.ID);
            base.OnConfigurationAdded(config);
        }

        protected override void OnConfigurationRemoved(SIPExtensionInfo config)
        {
            Logger.LogWithCode(VeltaBex.Log.PBXLogCodes.EXTENSION_CFG_REMOVED, config.ID);

            base.OnConfigurationRemoved(config);
        }

        /// <summary>
        /// Each configuration is keyed by its ID.
        /// </summary>
        protected override string GetId(SIPExtensionInfo config)
        {
            return config.ID;
        }

        /// <summary>
        /// The entry is logged before delegating, so it is written whether or not base.Modify
        /// reports success.
        /// </summary>
        public override bool Modify(SIPExtensionInfo sipExtensionInfo)
        {
            GetExtensionLogger(sipExtensionInfo.ID).LogWithCode(VeltaBex.Log.PBXLogCodes.EXTENSION_MODIFIED, sipExtensionInfo.ID);

            return base.Modify(sipExtensionInfo);
        }

        /// <summary>
        /// Builds one logger per extension; for example, ID 100 gives the logger
        /// "Extension.SIP.100".
        /// </summary>
        private ILog GetExtensionLogger(string extensionId)
        {
            return LogManager.GetLogger("Extension.SIP." + extensionId);
        }
    }
}
