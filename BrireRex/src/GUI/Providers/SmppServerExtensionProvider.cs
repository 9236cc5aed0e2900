/*
 * Describes the SMPP server extension type to the GUI and is exposed as a WCF service implementing
 * ISmppServerExtensionGUIService, which the details controller calls as GuiService. Its status,
 * notification and port methods combine the config store with the live extension container. The
 * status check also asks the registered extension whether it is online. The notification and
 * details links both point at SmppServerExtensionDetailsController's name and action.
 */
using System.Collections.Generic;
using VeltaBex.Config.PBX;
using VeltaBex.GUI.Extension;
using PridaRa.Config;
using GarmeNia;
using GarmeNia.ServiceLocator;
using GarmeNia.WCF;
using EltaTor.Templates.Notifications;
using EltaTor;
using PridaRa.GUI;
using BrireRex.GUI.Controllers;
using System.Globalization;


namespace BrireRex.GUI.Providers
{
    [WCFService(typeof(SmppServerExtensionProvider), typeof(ISmppServerExtensionGUIService))]
    internal class SmppServerExtensionProvider : BaseExtensionProvider<ISmppServerConfigStore, ConfigSmppServerExtension>, ISmppServerExtensionGUIService
    {
        public override string DisplayName { get { return "SMS extension"; } }
        public override string ShortDescription { get { return "Install an SMS extension to allow an SMPP client to connect. Use this extension to provide an SMS service."; } }
        public override string LongDescription { get { return "Use this extension to connect SMPP SMS clients to Ozeki Phone System XE. This extension allows you to send and receive SMS messages. It also handles SMS submission reports and SMS delivery reports."; } }
        public override string ConfigGuideURL { get { return "http://www.phone-docs.example/voip-how-to-provide-an-sms-service-to-your-customers-1151.html"; } }
        public override string CategoryIcon { get { return Pictures.SmppServerPlain; } }
        public override string EnabledIcon { get { return Pictures.SmppServerActive; } }
        public override string DisabledIcon { get { return Pictures.SmppServerDisabled; } }
        public override string DisconnectedIcon { get { return Pictures.SmppServerInactive; } }
        protected override string DetailsControllerName { get { return SmppServerExtensionDetailsController.Name; } }
        public override string CategoryName { get { return "Standard Extensions"; } }
        public override int CategoryItemOrder { get { return 4; } }
        public override string TypeName { get { return "SMSExtension"; } }
        
        /// <summary>
        /// For example, id "sms1" gives the logger name "Extension.Smppserver.sms1".
        /// </summary>
        public override string GetLoggerName(string id)
        {
            return "Extension.Smppserver." + id;
        }

        /// <summary>
        /// The port comes from the shared PBX settings, not from the per-extension config, so every
        /// SMS extension reports the same port.
        /// </summary>
        public int GetSmppServerListenedPort()
        {
            var smppConfigStore = ServiceLocator.GetService<IPBXConfigStore>();
            return smppConfigStore.Settings.SmppServerPort;
        }

        public override ExtensionType ExtensionType
        {
            get { return ExtensionType.Extension; }
        }

        public override ExtensionGUIStatus GetExtensionStatus(string id)
        {
            var config = configStore.Get(id);
            if (config == null) return new ExtensionGUIStatus(ExtensionGUIStatusType.NotFound, StatusNotFound);

            var isRegistered = extensionContainer.GetExtension(id) != null;

            // If an extension is enabled, not held in the container and not registered, it is
            // Disconnected. If it is enabled, held in the container and not registered, it skips
            // this branch and falls through to Disabled.
            if (config.Enabled && !config.AllwaysHoldInContainer && !isRegistered) return new ExtensionGUIStatus(ExtensionGUIStatusType.Disconnected, StatusDisconnected);

            if (config.Enabled)
            {
                if (isRegistered)
                {
                    // The as cast yields null for any other extension type, and that case is
                    // reported as Disconnected below.
                    var extension = extensionContainer.GetExtension(id) as SmppServer.SmppServerExtension.SmppServerUserExtension;
                    if (extension != null && extension.IsOnline())
                    {
                        return new ExtensionGUIStatus(ExtensionGUIStatusType.Enabled, StatusEnabled);
                    }
                    return new ExtensionGUIStatus(ExtensionGUIStatusType.Disconnected, StatusDisconnected);
                }
            }

            // This is reached when the config is disabled, or when it is enabled with
            // AllwaysHoldInContainer set but not registered.
            return new ExtensionGUIStatus(ExtensionGUIStatusType.Disabled, StatusDisabled);
        }

        public override List<NotificationEntry> GetNotifications(string id)
        {
            // The result is empty when the config is missing or LastIPAddress is set.
            var notifications = new List<NotificationEntry>();

            var config = configStore.Get(id);
            if (config != null)
            {
                // An empty LastIPAddress is treated as a client that has never connected, so the
                // user is prompted with the account details.
                if (string.IsNullOrEmpty(config.LastIPAddress))
                {
                    // For id "sms1" this gives
                    // "/SmppServerExtensionDetails/PrintableDetails/?id=sms1". Invariant culture
                    // keeps the formatting independent of the server locale.
                    var detailsLink = string.Format(CultureInfo.InvariantCulture, "/{0}/{1}/?id={2}", SmppServerExtensionDetailsController.Name, SmppServerExtensionDetailsController.DetailsAction, id);

                    // The data-ajax attributes make the link load the details via GET into
                    // #DetailsContentDiv instead of navigating away.
                    var message = string.Format(CultureInfo.InvariantCulture, "Please configure your SMPP SMS client software to use the following <a href='{0}' data-ajax='true' data-ajax-method='GET' data-ajax-mode='replace' data-ajax-update='#DetailsContentDiv'>SMPP account details.</a>.", detailsLink);

                    notifications.Add(new NotificationEntry(id, NotificationIds.ExtensionNotUsed, NotificationLevel.Information, message));
                }
            }

            return notifications;
        }
    }
}
