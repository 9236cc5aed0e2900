/*
 * Describes the SIP extension type to the management GUI and reports the state of each SIP
 * extension. Fixed display strings, icons, category and type values tell the GUI how to list and
 * show this extension type. Per-extension status text comes from the stored config (through the
 * inherited configStore and GetConfig) and from the live extension container. Notifications and
 * extension info extend the base results with SIP- and user-specific details. Both services are
 * resolved once in the constructor and shared by the later calls.
 */
using VeltaBex;
using VeltaBex.Config.PBX;
using VeltaBex.Config.SIP;
using VeltaBex.GUI.Extension;
using GarmeNia;
using GarmeNia.ServiceLocator;
using GarmeNia.WCF;
using EltaTor.Templates.Notifications;
using System.Collections.Generic;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Extensions;
using VeltaBex.Config.ACL;
using VeltaBex.GUI.User;

namespace ZenvoNo.GUI.SIPExtension
{
#pragma warning disable 1591
    /// <summary>
    /// The attribute pairs this provider class with the ISIPExtensionGUIService contract it
    /// implements.
    /// </summary>
    [WCFService(typeof(SIPExtensionProvider), typeof(ISIPExtensionGUIService))]
    internal class SIPExtensionProvider : BaseExtensionProvider<ISIPExtensionConfigStore, SIPExtensionInfo>, ISIPExtensionGUIService
    {
        /// <summary>
        /// Holds the live extensions; GetClientInfo looks a SIP extension up here by the same id
        /// used for the config store.
        /// </summary>
        private Ozeki.VoIP.PBX.Services.IExtensionContainer extensionContainer;
        private IPBXConfigStore pbxConfigStore;

        /// <summary>
        /// Both fields are filled once per provider instance and never checked for null afterwards,
        /// so every later call depends on the service locator having both services available at
        /// construction.
        /// </summary>
        public SIPExtensionProvider()
        {
            extensionContainer = ServiceLocator.GetService<Ozeki.VoIP.PBX.Services.IExtensionContainer>();
            pbxConfigStore = ServiceLocator.GetService<IPBXConfigStore>();
        }

        public override string DisplayName
        {
            get { return "SIP extension"; }
        }

        public override string ShortDescription
        {
            get { return "A SIP extension can be used to connect a desktop VoIP phone, a Softphone or a Mobile extension."; }
        }

        public override string LongDescription
        {
            get { return "A SIP extension is a set of SIP registration data (username, ...) that can be assigned to a VoIP end point (physical telephone set, softphone etc.). It is used in the PBX for the authentication of the assigned end point."; }
        }

        public override string ConfigGuideURL
        {
            get { return "http://www.voipphone.example/desktop-voip-phones-716.html"; }
        }

        public override string CategoryIcon
        {
            get { return "DllResources/ZenvoNo/GUI/Content/extension_sip.png"; }
        }

        public override string EnabledIcon
        {
            get { return "DllResources/ZenvoNo/GUI/Content/extension_sip_ok.png"; }
        }

        public override string DisabledIcon
        {
            get { return "DllResources/ZenvoNo/GUI/Content/extension_sip_disable.png"; }
        }

        public override string DisconnectedIcon
        {
            get { return "DllResources/ZenvoNo/GUI/Content/extension_sip_error.png"; }
        }

        public override bool IsUserExtension
        {
            get { return true; }
        }

        /// <summary>
        /// The id is appended unchanged, e.g. id "1000" gives "Extension.SIP.1000".
        /// </summary>
        public override string GetLoggerName(string id)
        {
            return "Extension.SIP." + id;
        }

        /// <summary>
        /// Returns the store's Settings object itself, not a separate copy made here.
        /// </summary>
        public PBXConfig GetPBXSettings()
        {
            return pbxConfigStore.Settings;
        }

        public override EltaTor.ExtensionType ExtensionType
        {
            get { return EltaTor.ExtensionType.Extension; }
        }

        public override string TypeName
        {
            get { return "SIP"; }
        }

        protected override string DetailsControllerName
        {
            get { return "SIPExtensionDetails"; }
        }

        public override string CategoryName
        {
            get { return "Standard Extensions"; }
        }

        /// <summary>
        /// Order matters: a missing config reports not found and a disabled one reports disabled
        /// before the live connection is looked up.
        /// </summary>
        protected override string GetClientInfo(string id)
        {
            var cfg = configStore.Get(id);
            if (cfg == null)
            {
                return StatusNotFound;
            }
            if (!cfg.Enabled)
            {
                return StatusDisabled;
            }

            // No live SIP extension means the phone is not registered now, so the last stored
            // address and user agent are shown instead.
            ISIPExtension client = extensionContainer.GetExtension(id) as ISIPExtension;
            if (client == null)
            {
                var lastIp = cfg.LastIPAddress ?? "Unknown";
                var portIndex = lastIp.IndexOf(':');
                var ipAddress = portIndex > -1 ? lastIp.Substring(0, portIndex) : lastIp;
                return string.Format("Not connected. Last: {0} ({1})", ipAddress, cfg.UserAgentName ?? "Unknown");
            }

            // A live client reports its remote address without port, with the user agent added in
            // brackets only when one is known.
            string clientEndPoint = client.InstanceInfo.Transport.RemoteEndPoint.Address.ToString();
            if (!string.IsNullOrEmpty(client.InstanceInfo.UserAgent))
            {
                clientEndPoint = string.Format("{0} ({1})", clientEndPoint, client.InstanceInfo.UserAgent);
            }

            return clientEndPoint;
        }

        public override int CategoryOrder
        {
            get { return 0; }
        }

        public override int CategoryItemOrder
        {
            // Returns the base value unchanged, so items inside this category keep the default
            // ordering.
            get { return base.CategoryItemOrder; }
        }

        public override List<NotificationEntry> GetNotifications(string id)
        {
            // The base notifications are kept and at most one warning is added; a missing config
            // returns the base list as is.
            List<NotificationEntry> lst = base.GetNotifications(id);
            SIPExtensionInfo cfg = (SIPExtensionInfo)GetConfig(id);
            // An empty last address means the phone has never registered, so a warning links to
            // the printable account details.
            if (cfg != null && string.IsNullOrEmpty(cfg.LastIPAddress))
            {
                // For id "1000" the link is "/SIPExtensionDetails/PrintableDetails/?id=1000",
                // loaded into the details area by the ajax attributes in the message.
                string link = string.Format("/{0}/{1}/?id={2}", "SIPExtensionDetails", "PrintableDetails", id);
                string msg = string.Format("Please configure your VoIP phone to use the following <a href='{0}' data-ajax='true' data-ajax-method='GET' data-ajax-mode='replace' data-ajax-update='#DetailsContentDiv'>SIP account details</a>.", link);
                lst.Add(new NotificationEntry(id, NotificationIds.UNREGISTERED_VOIP_PHONE, NotificationLevel.Warning, msg));
            }
            return lst;
        }

        public override ExtensionInfo GetExtensionInfo(string id)
        {
            // Only UserID, DisplayName and UserFullName of the base result are overwritten below.
            ExtensionInfo extInfo = base.GetExtensionInfo(id);
            SIPExtensionInfo extSIPInfo = (SIPExtensionInfo)GetConfig(id);
            // Only extensions bound to a user get the user's name; if the user no longer exists
            // the base info is returned unchanged.
            if (extSIPInfo != null && !string.IsNullOrEmpty(extSIPInfo.UserID))
            {
                // The user store is resolved on each call rather than kept in a field like the
                // other services.
                IUserConfigStore userConfigStore = ServiceLocator.GetService<IUserConfigStore>();
                UserConfig userCfg = userConfigStore.Get(extSIPInfo.UserID);
                if (userCfg != null)
                {
                    extInfo.UserID = userCfg.Username;
                    // The display name becomes HTML, so the id is escaped for the URL and then
                    // HTML-encoded, and the full name is HTML-encoded.
                    extInfo.DisplayName = string.Format("<a href='/UserDetails/DetailsIndex?id={0}'>{1}</a>",
                        System.Net.WebUtility.HtmlEncode(System.Uri.EscapeDataString(extInfo.UserID ?? string.Empty)),
                        System.Net.WebUtility.HtmlEncode(userCfg.ContactDetails.FullName));
                    // The full name is stored here without encoding, unlike its copy inside
                    // DisplayName.
                    extInfo.UserFullName = userCfg.ContactDetails.FullName;
                }
            }
            return extInfo;
        }
    }
#pragma warning restore 1591    
}
