/*
 * Describes the webphone extension type to the management GUI: fixed display texts, icons,
 * category placement and type names, plus two per-extension lookups. Both lookups read the
 * extension's WebphoneExtensionConfig from the inherited configStore by id. GetClientInfo turns
 * that config into a one-line status. GetExtensionInfo adds the linked user's name and a link to
 * that user's details page to the base extension info. The WCFService attribute registers the
 * class as the IExtensionGUIService for this config type.
 */
using System;
using System.Linq;
using System.Net;
using VeltaBex.GUI.Extension;
using VeltaBex.Config.WebphoneExtension;
using EltaTor;
using GarmeNia.WCF;
using VeltaBex.GUI.Abstract;

namespace VelneZa.GUI.ConfigForms.Extension
{
    [WCFService(typeof(WebphoneExtensionProvider), typeof(IExtensionGUIService<WebphoneExtensionConfig>))]
    class WebphoneExtensionProvider : BaseExtensionProvider<IWebphoneExtensionConfigStore, WebphoneExtensionConfig>
    {
        public override string DisplayName
        {
            get { return "Webphone extension"; }
        }

        public override string ShortDescription
        {
            get { return "Create a HTML5/javascript webphone extension, and use your browser to make phone calls."; }
        }

        public override string LongDescription
        {
            get { return "Create a HTML5/Javascript webphone extension. It allows you to make phone calls directly from a webbrowser." +
                 " The HTML user interface and the functionality can be customized according to your needs."; }
        }

        public override string ConfigGuideURL
        {
            get { return "http://pbx-docs.example/how-to-install-a-webphone-extension-1152.html"; }
        }

        public override string CategoryIcon
        {
            get { return "DllResources/VelneZa/GUI/Content/chat_console_plain.png"; }
        }

        public override string EnabledIcon
        {
            get { return "DllResources/VelneZa/GUI/Content/chat_console_ok.png"; }
        }

        public override string DisabledIcon
        {
            get { return "DllResources/VelneZa/GUI/Content/chat_console_disable.png"; }
        }

        public override string DisconnectedIcon
        {
            get { return "DllResources/VelneZa/GUI/Content/chat_console_error.png"; }
        }

        public override string GetLoggerName(string id)
        {
            return Constants.GetLoggerName(id);
        }

        public override bool IsUserExtension
        {
            get { return true; }
        }

        public override string TypeName
        {
            get { return "WebphoneExtension"; }
        }

        protected override string DetailsControllerName
        {
            get { return "WebphoneExtension"; }
        }

        public override string CategoryName
        {
            get { return "Standard Extensions"; }
        }

        public override int CategoryItemOrder
        {
            get { return 4; }
        }

        protected override string GetClientInfo(string id)
        {
            WebphoneExtensionConfig config = configStore.Get(id);
            if (config == null) return StatusNotFound;
            if (!config.Enabled) return StatusDisabled;
            string position = config.LastIPAddress ?? "Unknown";
            var colon = position.IndexOf(':');
            string onlyIPAddress = colon > -1 ? position.Substring(0, colon) : position;
            return String.Format("Not connected. Last: {0}", onlyIPAddress);
        }

        /// <summary>
        /// Starts from the base info and overrides its user fields only when the config names a
        /// UserID and the user store finds that user; otherwise the base result is returned
        /// unchanged.
        /// </summary>
        public override ExtensionInfo GetExtensionInfo(string id)
        {
            var result = base.GetExtensionInfo(id);
            var config = configStore.Get(id);
            if (config != null && !String.IsNullOrEmpty(config.UserID))
            {
                var userStore = GarmeNia.ServiceLocator.ServiceLocator.GetService<VeltaBex.IUserConfigStore>();
                var user = userStore.Get(config.UserID);
                if (user != null)
                {
                    // UserID is replaced by the username. The link below uses that username as its
                    // id query value, first percent-escaped for the URL and then HTML-encoded for
                    // the attribute; the full name is HTML-encoded as the link text.
                    result.UserID = user.Username;
                    result.DisplayName = String.Format("<a href='/UserDetails/DetailsIndex?id={0}'>{1}</a>",
                        WebUtility.HtmlEncode(Uri.EscapeDataString(result.UserID ?? String.Empty)),
                        WebUtility.HtmlEncode(user.ContactDetails.FullName));
                    result.UserFullName = user.ContactDetails.FullName;
                }
            }
            return result;
        }

        public override int CategoryOrder
        {
            get { return 0; }
        }

        public override ExtensionType ExtensionType
        {
            get { return ExtensionType.Extension; }
        }
    }
}
