/*
 * Describes the PSTN device extension type to the GUI: names, descriptions, icons, category
 * placement, logger naming and the details controller. It also builds each device's status and
 * client text from its stored config and the live extension container, and is exposed over WCF as
 * ISIPTrunkingGUIService. SIPTrunk mode needs no registration, so its status does not depend on a
 * live extension. SIPClient mode reports connected or disconnected depending on whether the
 * container holds an extension for the id.
 */
using System.ComponentModel.Composition;

using VeltaBex;
using VeltaBex.Config.SIPTrunk;
using VeltaBex.GUI.Extension;

using Ozeki.VoIP;
using Ozeki.VoIP.SIP;
using Ozeki.VoIP.PBX.Extensions;
using EltaTor;
using GarmeNia.WCF;
using GarmeNia.Settings;

namespace TalveRia.GUI
{
    [WCFService(typeof(SIPTrunkProvider), typeof(ISIPTrunkingGUIService))]
    class SIPTrunkProvider : BaseExtensionProvider<
        ISIPTrunkConfigStore, PSTNConfig>, ISIPTrunkingGUIService
    {
        public override string DisplayName
        {
            get { return "PSTN device"; }
        }

        public override string ShortDescription
        {
            get { return "With a PSTN device you can connect your existing analog phone lines, or VoIP gateways."; }
        }

        public override string LongDescription
        {
            get { return "A PSTN device is a hardware component that translate signaling and media between VoIP and the PSTN. With a PSTN device you can connect analog phone lines, GSM or other telephone equipment."; }
        }

        public override string ConfigGuideURL
        {
            get { return "http://www.pbx-vendor.example/analog-phone-lines-718.html"; }
        }

        public override string CategoryIcon
        {
            get
            {
                return @"DllResources/TalveRia/GUI/Content/line_pstndevice.png";
            }
        }

        public override string EnabledIcon
        {
            get
            {
                return @"DllResources/TalveRia/GUI/Content/line_pstndevice_ok.png";
            }
        }

        public override string DisabledIcon
        {
            get
            {
                return @"DllResources/TalveRia/GUI/Content/line_pstndevice_disable.png";
            }
        }

        public override string DisconnectedIcon
        {
            get
            {
                return @"DllResources/TalveRia/GUI/Content/line_pstndevice_error.png";
            }
        }

        protected override string StatusDisconnected
        {
            get { return "No device connected yet"; }
        }

        protected override string StatusEnabled
        {
            get { return "Device registered, ready for calls"; }
        }

        /// <summary>
        /// Not an override; it is a separate protected property used only by GetExtensionStatus for
        /// trunk mode.
        /// </summary>
        protected string StatusNoRegistrationRequired
        {
            get { return "No registration required"; }
        }

        public override string GetLoggerName(string id)
        {
            return GetLoggerId(id);
        }

        /// <summary>
        /// Static so that the logger name can be built without a provider instance; id "gw1" gives
        /// "OutsideLine.gw1".
        /// </summary>
        public static string GetLoggerId(string id)
        {
            return "OutsideLine." + id;
        }

        public override EltaTor.ExtensionType ExtensionType
        {
            get { return EltaTor.ExtensionType.OutsideLine; }
        }

        public override string TypeName
        {
            get { return "PSTNDevice"; }
        }

        protected override string DetailsControllerName
        {
            get
            {
                return PSTNDetailsController.ControllerName;
            }
        }

        #region Settings
        public override string CategoryName
        {
            get { return "Standard connections"; }
        }

        public override int CategoryItemOrder
        {
            get { return 3; }
        }

        public override int CategoryOrder
        {
            get { return 0; }
        }

        public override bool Modify(PSTNConfig config)
        {
            return base.Modify(config);
        }

        #endregion Settings

        /// <summary>
        /// Checks run in order: missing config, then disabled, then mode. A disabled device
        /// therefore reports StatusDisabled whatever its connection.
        /// </summary>
        protected override string GetClientInfo(string id)
        {
            PSTNConfig config = configStore.Get(id);

            if (config == null)
            {
                return StatusNotFound;
            }
            else if (!config.Enabled)
            {
                return StatusDisabled;
            }

            // The as-cast yields null both when no extension exists and when the extension is not
            // an ISIPExtension.
            var sipExtension = extensionContainer.GetExtension(id) as ISIPExtension;

            if (config.Mode == PSTNMode.SIPClient)
            {
                if (sipExtension == null)
                {
                    return string.Format("Not connected. Last: {0}", config.LastIPAddress ?? "Unknown");
                }
            }
            else
            {
                // Any mode other than SIPClient returns the stored address without looking at the
                // extension. For trunk mode, this is the gateway address copied in by
                // GetConfigFromModel.
                return string.Format("Last IP address: {0}", config.LastIPAddress ?? "Unknown");
            }

            string str = sipExtension.InstanceInfo.Transport.RemoteEndPoint.Address.ToString();

            if (!string.IsNullOrEmpty(sipExtension.InstanceInfo.UserAgent))
            {
                str = string.Format("{0} ({1})", str, sipExtension.InstanceInfo.UserAgent);
            }

            return str;
        }

        /// <summary>
        /// Enabled is checked before connection state, so a disabled device shows Disabled even
        /// while connected. An enabled gateway-mode device is always Enabled.
        /// </summary>
        public override ExtensionGUIStatus GetExtensionStatus(string id)
        {
            PSTNConfig config = configStore.Get(id);

            if (config == null)
            {
                return new ExtensionGUIStatus(ExtensionGUIStatusType.NotFound, StatusNotFound);
            }

            // Here any extension in the container counts as connected, unlike GetClientInfo, which
            // needs an ISIPExtension.
            bool isConnected = (extensionContainer.GetExtension(id) != null);

            if (config.Enabled)
            {
                if (config.Mode == PSTNMode.SIPTrunk)
                {
                    return new ExtensionGUIStatus(ExtensionGUIStatusType.Enabled, StatusNoRegistrationRequired);
                }
                else if (isConnected)
                {
                    return new ExtensionGUIStatus(ExtensionGUIStatusType.Enabled, StatusEnabled);
                }
                else
                {
                    return new ExtensionGUIStatus(ExtensionGUIStatusType.Disconnected, StatusDisconnected);
                }
            }
            else
            {
                return new ExtensionGUIStatus(ExtensionGUIStatusType.Disabled, StatusDisabled);
            }
        }
    }
}
