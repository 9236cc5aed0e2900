/*
 * Provides the settings-screen side of the e-mail extension, published as a WCF service through
 * the attribute on the class. Most members hand fixed captions, icon paths and status texts to
 * BaseExtensionProvider. The per-id methods combine two lookups: the saved EmailConfig from
 * Get(id) and the live extension from extensionContainer. The live extension counts as connected
 * only when its State is EmailState.Success. EmailTest sends the given settings to the live
 * extension or, when none exists for that ID, to a newly built EmailExtension.
 */
using System;
using System.Collections.Generic;
using VeltaBex.GUI.Extension;
using GarmeNia.WCF;
using TalnoTro.GUI;
using VeltaBex.Config.Email;
using System.ServiceModel;
using EltaTor.Templates.Notifications;

namespace TalnoTro.GUI
{
    /// <summary>
    /// Registers this class as the implementation of IEmailGUIService.
    /// </summary>
    [WCFService(typeof(EmailExtensionProvider), typeof(IEmailGUIService))]
    internal class EmailExtensionProvider : BaseExtensionProvider<IEmailConfigStore, EmailConfig>, IEmailGUIService
    {

        public EmailExtensionProvider()
            : base()
        {
        }

        public override string DisplayName
        {
            get { return "Email provider"; }
        }

        public override string ShortDescription
        {
            get { return "Add your SMTP server settings to get notifications via email about missed calls, password reminders and about other useful informations."; }
        }

        public override string LongDescription
        {
            get { return "Add your SMTP server settings to get notifications via email about missed calls, password reminders and about other useful informations. When the settings are added, you can test it for safety sake before saving. If all settings are correct you will get the notifications to your given email address."; }
        }

        public override string ConfigGuideURL
        {
            get
            {
                return "http://www.help.example/e-mail-service-736.html";
            }
        }

        public override string CategoryIcon
        {
            get
            {
                return "DllResources/TalnoTro/GUI/Content/extension_email.png";
            }
        }

        public override string EnabledIcon
        {
            get
            {
                return "DllResources/TalnoTro/GUI/Content/extension_email_ok.png";
            }
        }

        public override string DisabledIcon
        {
            get
            {
                return "DllResources/TalnoTro/GUI/Content/extension_email_inactive.png";
            }
        }

        public override string DisconnectedIcon
        {
            get
            {
                return "DllResources/TalnoTro/GUI/Content/extension_email_error.png";
            }
        }

        protected override string DetailsControllerName
        {
            get { return "EmailDetails"; }
        }

        /// <summary>
        /// These four status texts are what GetClientInfo and GetExtensionStatus return, so
        /// changing one changes both the info line and the status label.
        /// </summary>
        protected override string StatusEnabled
        {
            get
            {
                return "Online, connected to the SMTP server";
            }
        }

        protected override string StatusDisconnected
        {
            get
            {
                return "Offline, SMTP server unreachable";
            }
        }

        protected override string StatusDisabled
        {
            get
            {
                return "Disabled";
            }
        }

        protected override string StatusNotFound
        {
            get
            {
                return "Extension not found";
            }
        }

        public override string CategoryName
        {
            get
            {
                return "Web & Mobile";
            }
        }

        /// <summary>
        /// Loggers of every e-mail extension share one prefix, for example id "smtp1" gives
        /// "OutsideLine.EmailProvider.smtp1".
        /// </summary>
        public override string GetLoggerName(string id)
        {
            return "OutsideLine.EmailProvider." + id;
        }
        public override EltaTor.ExtensionType ExtensionType
        {
            get { return EltaTor.ExtensionType.OutsideLine; }

        }
        public override string TypeName
        {
            get { return "EmailService"; }

        }
        public override int CategoryOrder
        {
            get { return 1; }
        }

        /// <summary>
        /// Checks run in a fixed order. A missing config gives the not-found text. A config whose
        /// extension is absent or not in Success gives the disconnected text even if the config is
        /// disabled. Only a connected but disabled config gives Disabled, and otherwise the SMTP
        /// server name is shown.
        /// </summary>
        protected override string GetClientInfo(string id)
        {
            IEmailExtension extension = extensionContainer.GetExtension(id) as IEmailExtension;
            EmailConfig config = Get(id);
            if (config == null)
            {
                return StatusNotFound;
            }
            else if (extension == null || extension.State != CyriVel.EmailState.Success)
            {
                return StatusDisconnected;
            }
            else if (config.Enabled != true)
            {
                return StatusDisabled;
            }
            else
            {
                return (config.SMTPServerName);


            }
        }

        /// <summary>
        /// Builds HTML for the GUI and returns empty text unless the config exists, is enabled and
        /// its extension is connected. The first space-separated word of ClientInfo becomes a
        /// heading and the rest goes in brackets below it.
        /// </summary>
        protected override string GetDescription(string id)
        {
            IEmailExtension extension = extensionContainer.GetExtension(id) as IEmailExtension;
            EmailConfig config = Get(id);
            if (config == null || extension == null || config.Enabled != true || extension.State != CyriVel.EmailState.Success)
            {
                return ("");
            }
            else
            {
                // For example, ClientInfo "smtp.example.com John Smith" splits into three words
                // and becomes "smtp.example.com<br>(John Smith)". A single word gives
                // "word<br>()".
                string[] words = config.ClientInfo.Split(' ');
                string connectionDescription = String.Empty;
                try
                {
                    connectionDescription += words[0] + "<br>(";
                    for (int i = 1; i < words.Length; i++)
                    {
                        connectionDescription += words[i] + " ";
                    }
                    // Removes the space the loop leaves after the last word; with one word the
                    // loop adds nothing, so there is nothing to trim.
                    if (words.Length > 1)
                        connectionDescription = connectionDescription.TrimEnd();
                    connectionDescription += ")";
                }
                catch (Exception)
                {
                    connectionDescription = config.ClientInfo;
                }
                string retval = connectionDescription + "<br><i><br>SMTP connection</i>";
                // Ports 25, 465 and 587 get a fixed note on encryption. Any other port, such as
                // 2525, appends " on port 2525" right after "SMTP connection".
                switch (config.Port)
                {
                    case 25:
                        retval += ":<br>unencrypted (on port 25)";
                        break;
                    case 465:
                        retval += ":<br>secured (using TLS on port 465)";
                        break;
                    case 587:
                        retval += ":<br>secured (using SSL/TLS on port 587)";
                        break;
                    default:
                        retval += " on port " + config.Port;
                        break;
                }
                return (retval);
            }
        }

        /// <summary>
        /// Unlike GetClientInfo, this reports a disabled config as Disabled whatever the
        /// connection state. Only an enabled config that is not connected gives Disconnected.
        /// </summary>
        public override ExtensionGUIStatus GetExtensionStatus(string id)
        {
            IEmailExtension extension = extensionContainer.GetExtension(id) as IEmailExtension;
            EmailConfig config = Get(id);
            if (config == null)
            {
                return new ExtensionGUIStatus(ExtensionGUIStatusType.NotFound, StatusNotFound);
            }
            if (config.Enabled == true && extension != null && extension.State == CyriVel.EmailState.Success)
            {
                return new ExtensionGUIStatus(ExtensionGUIStatusType.Enabled, StatusEnabled);
            }
            else
            {
                if (config.Enabled == true && (extension == null || extension.State != CyriVel.EmailState.Success))
                {
                    return new ExtensionGUIStatus(ExtensionGUIStatusType.Disconnected, StatusDisconnected);
                }
            }
            // Reached when the config is found but Enabled is not true, whatever the extension
            // state.
            return new ExtensionGUIStatus(ExtensionGUIStatusType.Disabled, StatusDisabled);
        }

        /// <summary>
        /// Prefers the running extension with the config's ID. Otherwise it builds a separate
        /// EmailExtension from the passed settings, so a config with no running extension can still
        /// be tested.
        /// </summary>
        public string EmailTest(EmailConfig emailConfig)
        {
            IEmailExtension emailExtension = extensionContainer.GetExtension(emailConfig.ID) as IEmailExtension;
            if (emailExtension != null)
            {
                return emailExtension.TestEmail(emailConfig);
            }

            EmailExtension extension = new EmailExtension(emailConfig);
            return extension.TestEmail(emailConfig);
        }

        /// <summary>
        /// Only missed-call notifications are listed, and a new list is built on each read.
        /// </summary>
        protected override System.Collections.Generic.List<NotificationTypes> SupportedNotificationTypes
        {
            get
            {
                return new List<NotificationTypes>()
                {            
                    NotificationTypes.MissedCall
                };
            }
        }
    }
}
