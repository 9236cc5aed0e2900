/*
 * Keeps the single PBX configuration under the config name "PBXConfig" and turns each
 * configuration change into per-setting notifications. When the base store reports a change,
 * OnConfigurationChanged first compares the old and new PBXConfig field by field in
 * CheckPropertyChange. It calls OnPropertyChanged once for each differing field, using a name from
 * PropertyChangeName, and only then hands the pair to the base implementation. Listeners can then
 * react to one setting, such as the RTP port range, without comparing whole configurations
 * themselves.
 */
using VeltaBex.Config.PBX;
using GarmeNia.Settings;
using log4net;
using System.ComponentModel.Composition;
using GarmeNia;
using GarmeNia.Util;

namespace ZenvoNo.Config
{
    /// <summary>
    /// Holds system configurations.
    /// </summary>
    [Export(typeof(IPBXConfigStore))]
    class PBXConfigStore : AbstractConfigStore<PBXConfig>, IPBXConfigStore
    {
        #region Protected properties

        /// <summary>
        /// Logger name handed to the base store for this store's messages.
        /// </summary>
        protected override string LoggerName { get { return "ZenvoNo.Config.PBXConfigStore"; } }

        /// <summary>
        /// Key the base store uses to read and write this configuration.
        /// </summary>
        protected override string ConfigName { get { return "PBXConfig"; } }

        #endregion

        /// <summary>
        /// Called when the configuration changes.
        /// Generates change events.
        /// </summary>
        /// <param name="oldConfiguration">The old configuration.</param>
        /// <param name="newConfiguration">The new configuration.</param>
        protected override void OnConfigurationChanged(PBXConfig oldConfiguration, PBXConfig newConfiguration)
        {
            // Per-property notifications are raised before the base handler runs, so listeners
            // receive them ahead of the base change handling.
            this.CheckPropertyChange(oldConfiguration, newConfiguration);

            base.OnConfigurationChanged(oldConfiguration, newConfiguration);
        }

        /// <summary>
        /// Checks which property has changed.
        /// </summary>
        /// <param name="oldConfig">The old configuration.</param>
        /// <param name="newConfig">The new configuration.</param>
        private void CheckPropertyChange(PBXConfig oldConfig, PBXConfig newConfig)
        {
            // Lists are compared without regard to order, so new ports [5060, 5061] against old
            // [5061, 5060] raise no ListenedPorts notification, while adding or dropping a port
            // does.
            if (!CollectionExtension.UnorderedEqual(newConfig.ListenedPorts, oldConfig.ListenedPorts)) this.OnPropertyChanged(PropertyChangeName.ListenedPorts);
            // The RTP bounds are checked separately, so moving both ends of the range raises two
            // notifications, MinRTPPort and then MaxRTPPort.
            if (newConfig.MinRTPPort != oldConfig.MinRTPPort) this.OnPropertyChanged(PropertyChangeName.MinRTPPort);
            if (newConfig.MaxRTPPort != oldConfig.MaxRTPPort) this.OnPropertyChanged(PropertyChangeName.MaxRTPPort);
            if (!CollectionExtension.UnorderedEqual(newConfig.Codecs, oldConfig.Codecs)) this.OnPropertyChanged(PropertyChangeName.Codecs);
            if (newConfig.VideoSupport != oldConfig.VideoSupport) this.OnPropertyChanged(PropertyChangeName.VideoSupport);
            if (newConfig.RelayedCalls != oldConfig.RelayedCalls) this.OnPropertyChanged(PropertyChangeName.RelayedCalls);

            if (newConfig.NAT_TraversalEnable != oldConfig.NAT_TraversalEnable) this.OnPropertyChanged(PropertyChangeName.NAT_TraversalEnable);
            if (newConfig.NAT_TraversalMethod != oldConfig.NAT_TraversalMethod) this.OnPropertyChanged(PropertyChangeName.NAT_TraversalMethod);
            // String settings are compared with the string != operator, which is ordinal and
            // case-sensitive, so a change only in letter case still counts as a change.
            if (newConfig.NAT_PublicIP != oldConfig.NAT_PublicIP) this.OnPropertyChanged(PropertyChangeName.NAT_PublicIP);
            if (newConfig.NAT_StunServerAddress != oldConfig.NAT_StunServerAddress) this.OnPropertyChanged(PropertyChangeName.NAT_StunServerAddress);
            if (newConfig.LearningMode != oldConfig.LearningMode) this.OnPropertyChanged(PropertyChangeName.LearningMode);

            if (newConfig.ExtensionNameLength != oldConfig.ExtensionNameLength) this.OnPropertyChanged(PropertyChangeName.ExtensionNameLength);
            if (newConfig.CustomLengthExtension != oldConfig.CustomLengthExtension) this.OnPropertyChanged(PropertyChangeName.CustomLengthExtension);
            
            if (newConfig.OnHoldFileName != oldConfig.OnHoldFileName) this.OnPropertyChanged(PropertyChangeName.OnHoldFileName);
            // The property is EnableMusicOnHold, but the name raised is the constant
            // EnabledMusicOnHold; listeners must match on the constant, not on the property name.
            if (newConfig.EnableMusicOnHold != oldConfig.EnableMusicOnHold) this.OnPropertyChanged(PropertyChangeName.EnabledMusicOnHold);

            if (newConfig.SmppServerPort != oldConfig.SmppServerPort) this.OnPropertyChanged(PropertyChangeName.SmppServerPort);

            if (newConfig.DisableExtensionStatusCheck != oldConfig.DisableExtensionStatusCheck) this.OnPropertyChanged(PropertyChangeName.DisableExtensionStatusCheck);
        }

        /// <summary>
        /// Names passed to OnPropertyChanged; listeners compare against these constants instead of
        /// repeating the strings.
        /// </summary>
        public struct PropertyChangeName
        {
            public const string ListenedPorts = "ListenedPorts";
            public const string MinRTPPort = "MinRTPPort";
            public const string MaxRTPPort = "MaxRTPPort";
            public const string LearningMode = "LearningMode";
            public const string Codecs = "Codecs";
            public const string NAT_TraversalEnable = "NAT_TraversalEnable";
            public const string NAT_TraversalMethod = "NAT_TraversalMethod";
            public const string NAT_PublicIP = "NAT_PublicIP";
            public const string NAT_StunServerAddress = "NAT_StunServerAddress";
            public const string VideoSupport = "VideoSupport";
            public const string RelayedCalls = "RelayedCalls";
            public const string ExtensionNameLength = "ExtensionNameLength";
            public const string CustomLengthExtension = "CustomLengthExtension";
            public const string LogFileEnable = "LogFileEnable";
            public const string LogRotationEnable = "LogRotationEnable";
            public const string ZipRotatedFiles = "ZipRotatedFiles";
            public const string OnHoldFileName = "OnHoldFileName";
            public const string EnabledMusicOnHold = "EnabledMusicOnHold";

            public const string SmppServerPort = "SmppServerPort";

            public const string DisableExtensionStatusCheck = "DisableExtensionStatusCheck";
        }
    }
}
