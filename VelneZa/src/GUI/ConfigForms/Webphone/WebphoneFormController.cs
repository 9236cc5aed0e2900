/*
 * Registers webphone extensions with the admin GUI, serves them as a WCF service, and renders
 * their embed code through an MVC controller. The provider resolves its stores once, in its
 * constructor. Adding a webphone first assigns a default ring group ID. Removing or deleting one
 * clears its dial plan rules and default ring group before the base store drops the config. The
 * controller reaches the provider through a WCF proxy and picks a view from the webphone's type.
 */
using log4net;
using Microsoft.CSharp.RuntimeBinder;
using VelneZa.Config;
using VelneZa.Log;
using VeltaBex.Config.DialPlan;
using VeltaBex.Config.DialPlan.Conditions;
using VeltaBex.Config.RingGroup;
using VeltaBex.GUI.Abstract;
using VeltaBex.GUI.Extension;
using VeltaBex.Helpers;
using VeltaBex.Message.Email;
using VeltaBex.MessageQueue;
using GarmeNia;
using GarmeNia.ServiceLocator;
using EltaTor;
using EltaTor.Config;
using EltaTor.Templates.Notifications;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Services;
using VelneZa.Client.Clients;
using VelneZa.Util;
using VeltaBex;
using GarmeNia.Settings;
using GarmeNia.WCF;
using EltaTor.Templates;
using System.Net.NetworkInformation;

namespace VelneZa.GUI.ConfigForms.Webphone
{
    /// <summary>
    /// The attribute exposes this class as the IWebphoneGUIService implementation, which
    /// WebphoneGenerateHtmlController reaches through CreateWCFService.
    /// </summary>
    [WCFService(typeof(WebphoneExtensionProvider), typeof(IWebphoneGUIService))]
    class WebphoneExtensionProvider : BaseExtensionProvider<IWebphoneConfigStore, WebphoneConfig>, IWebphoneGUIService
    {
        private IRingGroupConfigStore ringingGroupConfigStore;
        private IDialplanConfigStore dialplanConfigStore;
        private IExtensionContainer extensionContainer;
        private IWebServerConfigStore webServerConfigStore;
        private ICallManager callManager;

        /// <summary>
        /// Every store is looked up once here and cached in a field, so these services must already
        /// be registered when the provider is constructed.
        /// </summary>
        public WebphoneExtensionProvider()
        {
            dialplanConfigStore = ServiceLocator.GetService<IDialplanConfigStore>();
            ringingGroupConfigStore = ServiceLocator.GetService<IRingGroupConfigStore>();
            callManager = ServiceLocator.GetService<ICallManager>();
            extensionContainer = ServiceLocator.GetService<IExtensionContainer>();
            webServerConfigStore = ServiceLocator.GetService<IWebServerConfigStore>();
        }

        public override string DisplayName
        {
            get { return "Webphone"; }
        }

        public override string ShortDescription
        {
            get { return "Add click to call, chat, voice and video call functionality to your website to enable your website visitors to contact your directly."; }
        }

        public override string LongDescription
        {
            get { return "Add click to call, chat, voice and video call functionality to your website to enable your website visitors to contact your directly. All you have to do is setup this connection and copy a small javascript code into your websites."; }
        }

        public override string ConfigGuideURL
        {
            get { return "http://phone-guide.example/voip-how-to-install-a-webphone-extension-1152.html"; }
        }

        public override string CategoryIcon
        {
            get { return "DllResources/VelneZa/GUI/Content/extension_webphone_plain.png"; }
        }

        public override string EnabledIcon
        {
            get { return "DllResources/VelneZa/GUI/Content/extension_webphone_ok.png"; }
        }
        public override string DisabledIcon
        {
            get { return "DllResources/VelneZa/GUI/Content/extension_webphone_disable.png"; }
        }
        public override string DisconnectedIcon
        {
            get { return "DllResources/VelneZa/GUI/Content/extension_webphone_error.png"; }
        }

        public override string GetLoggerName(string id)
        {
            return Constants.GetLoggerName(id);
        }

        public override ExtensionType ExtensionType
        {
            // Webphones count as outside lines, which matches the OutsideLine rule source in
            // GenerateAutoInboundRule and the outside-line extension checked in
            // IsOtherPartyOnline.
            get { return ExtensionType.OutsideLine; }
        }

        public override string TypeName
        {
            get { return "Webphone"; }
        }

        protected override string DetailsControllerName
        {
            get { return "WebphoneDetails"; }
        }

        public override string CategoryName
        {
            get { return "Web & Mobile"; }
        }

        public override int CategoryItemOrder
        {
            get { return 1; }
        }

        public override int CategoryOrder
        {
            get { return 1; }
        }

        protected override List<NotificationTypes> SupportedNotificationTypes
        {
            // Offers-page notifications are the only type declared here, and each read returns a
            // new list.
            get { return new List<NotificationTypes> { NotificationTypes.OffersPage }; }
        }

        /// <summary>
        /// The rule routes calls that arrive from this webphone line to destinationExtID. Its scope
        /// is fixed to Calls and its extra condition admits only calls with a non-empty dialed
        /// number.
        /// </summary>
        public override bool GenerateAutoInboundRule(string id, string destinationExtID, RuleScope scope)
        {
            RuleSource ruleSource = new RuleSource(SourceType.OutsideLine, id);
            RuleDestination ruleDestination = new RuleDestination(DestinationType.Extension, destinationExtID, 90);
            RuleInfo ruleInfo = new RuleInfo(ruleSource, ruleDestination, RuleScope.Calls, false, "");
            ruleInfo.Conditions.AddCondition(new SingleCondition("DialedNum", ConditionOperator.NotEqual, ""));
            // The result is whatever the dial plan store's Add reports, so a failed insert shows
            // up as false.
            return base.DialplanConfigStore.Add(ruleInfo);
        }

        public override List<NotificationEntry> GetNotifications(string id)
        {
            // The base notifications are kept, and the operator warning is appended after them.
            List<NotificationEntry> notifications = base.GetNotifications(id);

            if (!IsOtherPartyOnline(id))
            {
                notifications.Add(new NotificationEntry(id, NotificationIds.WebphoneNobodyAnswers, NotificationLevel.Warning,
                    "No operators are available to answer calls from this webphone."));
            }

            return notifications;
        }

        public bool IsOtherPartyOnline(string id)
        {
            // A null id has no line to resolve, so it is reported as having nobody online, and
            // GetNotifications then adds the warning.
            if (id == null)
            {
                return false;
            }

            // The id serves as both the identifier and the name of the outside-line extension that
            // the dial plan resolver evaluates.
            FakeOutsideLineExtension outsideExtension = new FakeOutsideLineExtension(id, id, "FakeOutsideLine");

            // The isOutsideLine result is not used.
            bool isOutsideLine;
            // Online here means the dial plan resolver says a call from this line, with an empty
            // dialed number, can reach another party.
            return DialPlanResolver.Instance.CanCallOtherParty(outsideExtension, id, string.Empty, out isOutsideLine);
        }

        /// <summary>
        /// A null configuration removes the "Webphone" web server entry. Otherwise the entry is
        /// replaced with an HTTP binding when its port is set, plus an HTTPS binding only when
        /// HTTPS is enabled.
        /// </summary>
        public void SetHTTPConfiguration(HttpConfiguration httpConfiguration)
        {
            if (httpConfiguration == null)
            {
                webServerConfigStore.Remove("Webphone");
                return;
            }

            List<BindingInfo> bindings = new List<BindingInfo>();
            // A port of 0 means no HTTP binding. For example, port 0 with HTTPS enabled on 443
            // saves only the HTTPS binding, and with HTTPS also off the entry is saved with no
            // bindings at all.
            if (httpConfiguration.HttpServerPort != 0)
            {
                bindings.Add(new BindingInfo(httpConfiguration.HttpServerPort, false));
            }
            if (httpConfiguration.HttpsEnabled)
            {
                // Unlike the HTTP port, the HTTPS port is not checked for 0 before its binding is
                // added.
                bindings.Add(new BindingInfo(httpConfiguration.HttpsServerPort, true));
            }
            WebServerConfig httpServerConfig = new WebServerConfig("Webphone", bindings);
            webServerConfigStore.AddOrModify(httpServerConfig);
        }

        public void LogTesting(string id, string ip, string msg)
        {
            // Log lines are written only for ids that have a config, so calls for unknown ids are
            // silently ignored.
            var config = Get(id);
            if (config != null)
            {
                // Only the exact string "offline" selects the offline log code. Any other message,
                // including null, is logged as online.
                ILogEx.LogWithCode(LogManager.GetLogger(GetLoggerName(id)), msg == "offline" ? LogCodes.InfoWebphoneClientTestingOffline : LogCodes.InfoWebphoneClientTestingOnline, ip, id);
            }
        }

        public void SendOfflineMessage(OfflineMessageInfo offlineMessageInfo)
        {
            var id = offlineMessageInfo.WebphoneId;

            var from = offlineMessageInfo.CustomerEmailAddress;
            // The {1}{1} placeholders put two newlines between the intro sentence and the customer
            // details.
            var body = string.Format("The '{0}' webphone extension has sent this email because a customer request has occurred.{1}{1}", offlineMessageInfo.WebphoneId, Environment.NewLine);
            // In this format string, {0} is the newline, and {1} through {5} are the customer and
            // message fields in order.
            body += string.Format("Customer name: {1}{0}Customer email address: {2}{0}Customer Ip: {3}{0}{0}{0}Message subject:{4}{0}{0}Message text: {5}{0}", Environment.NewLine, offlineMessageInfo.CustomerName, offlineMessageInfo.CustomerEmailAddress, offlineMessageInfo.CustomerIP, offlineMessageInfo.MessageSubject, offlineMessageInfo.MessageText);
            var subject = string.Format("Ozeki PhoneSystem XE, offline message was created by {0}", id);


            // The recipient argument is null and the customer's address is used as the sender. The
            // message is queued rather than sent, so delivery depends on the message queue
            // manager.
            EmailMessage email = new EmailMessage((string)null, from, body, subject, 10, false, null);
            IMessageQueueManager messageManager = ServiceLocator.GetService<IMessageQueueManager>();
            messageManager.EnqueueMessage(email, null);
        }

        public override bool Add(WebphoneConfig config)
        {
            INumberingService numberer = ServiceLocator.GetService<INumberingService>();
            // The first free number, taken from the top of the range, becomes the ring group ID.
            // It is written into the config before base.Add, so the config object keeps that ID
            // even when the add fails.
            string ringGroupId = numberer.GetFirstAvailableID(NumberAllocateDirection.Top);
            config.DefaultRingGroup = ringGroupId;

            if (base.Add(config))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// For an unknown name, only base.Remove runs. Otherwise the dial plan entries under that
        /// name and the default ring group are removed first, while the config can still be read.
        /// </summary>
        public override bool Remove(string name)
        {
            WebphoneConfig config = Get(name);
            if (config != null)
            {
                dialplanConfigStore.Remove(name);

                if (!string.IsNullOrEmpty(config.DefaultRingGroup))
                {
                    ringingGroupConfigStore.Remove(config.DefaultRingGroup);
                }
            }

            return base.Remove(name);
        }

        public override void DeleteExtensions(string[] ids, bool isRemoveRules)
        {
            // The dial plan rules are removed by matching their ID against the deleted extension
            // IDs.
            dialplanConfigStore.RemoveWhere(item => ids.Contains(item.ID));
            // This query is deferred and runs inside RemoveWhere. It needs GetAllConfig to still
            // return the deleted webphones, so base.DeleteExtensions must stay last.
            var deletedRingGroupIds = GetAllConfig().Where(item => ids.Contains(item.ID)).Select(item => item.DefaultRingGroup).Where(item => !string.IsNullOrWhiteSpace(item));
            ringingGroupConfigStore.RemoveWhere(item => deletedRingGroupIds.Contains(item.ID));

            base.DeleteExtensions(ids, isRemoveRules);
        }

        /// <summary>
        /// An unknown id is reported as NotFound rather than raising an error.
        /// </summary>
        public override ExtensionGUIStatus GetExtensionStatus(string id)
        {
            // The config store is read directly, and an enabled config counts as Enabled whatever
            // its connection state.
            WebphoneConfig config = configStore.Get(id);

            if (config == null)
            {
                return new ExtensionGUIStatus(ExtensionGUIStatusType.NotFound, StatusNotFound);
            }

            if (config.Enabled)
            {
                return new ExtensionGUIStatus(ExtensionGUIStatusType.Enabled, StatusEnabled);
            }
            else
            {
                return new ExtensionGUIStatus(ExtensionGUIStatusType.Disabled, StatusDisabled);
            }
        }
    }

    /// <summary>
    /// The controller is exported under the Name constant, so that string is its lookup key.
    /// </summary>
    [ControllerExport(Name)]
    internal class WebphoneGenerateHtmlController : GenericWebphoneController
    {
        public const string Name = "WebphoneGenerateHtml";
        private IWebphoneGUIService webphoneGuiService;

        public WebphoneGenerateHtmlController()
        {
            // Config reads go through the WCF proxy to WebphoneExtensionProvider instead of
            // through the config store.
            webphoneGuiService = CreateWCFService<IWebphoneGUIService>();
        }

        public ActionResult GenerateHtml(string id)
        {
            WebphoneConfig config = webphoneGuiService.Get(id);
            if (config == null)
            {
                // An unknown id makes the action return null instead of a view.
                return null;
            }

            // Developer-friendly webphones get a code view built from the server port, server
            // address and webphone id. Every other type falls through to the generic response with
            // the "WebphoneVisitor" name.
            if (config.WebphoneType == WebphoneType.DeveloperFriendly)
            {
                ViewBag.Port = GetServerPort();
                ViewBag.ServerAddress = GetServerAddress();
                ViewBag.WebphoneId = id;
                return View(@"~/GUI/Views/WebphoneDeveloperFriendlyCode.cshtml");
            }
            return GenerateGeneralResponse(id, "WebphoneVisitor");
        }
    }
}
