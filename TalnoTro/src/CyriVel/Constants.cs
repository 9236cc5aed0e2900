/*
 * Shared text, icon paths and string builders for the email provider extension. It holds display
 * and availability labels, resource paths for each home-screen state, and a logger-name prefix. It
 * also has two helpers that build message text. One builds the HTML body of a test email. The
 * other builds the footer for ordinary outgoing mail, in HTML or plain text. Both end with the
 * same trailer of PBX address, line name and email number, so test mails and normal mails carry a
 * matching footer.
 */
using Ozeki.VoIP;

namespace CyriVel
{
	public static class Constants
	{
        public const string DisplayName = "Email provider";
        public const string DefaultConnectionNamePrefix = "EmailService";
        public const string LongDescription = "Add your SMTP server settings to get notifications via email about missed calls, password reminders and about other useful informations. When the settings are added, you can test it for safety sake before saving. If all settings are correct you will get the notifications to your given email address.";
        public const string ShortDescription = "Add your SMTP server settings to get notifications via email about missed calls, password reminders and about other useful informations.";
        public const string Information = "Add your SMTP server settings to get notifications via email about missed calls, password reminders and about other useful informations. When the settings are added, you can test it for safety sake before saving. If all settings are correct you will get the notifications to your given email address.";
        /// <summary>
        /// One status text per availability state: connected, disconnected and disabled.
        /// </summary>
        public const string Availability_Connected = "Online, connected to the smtp server.";
        public const string Availability_Disconnected = "Offline, can not reach the smtp server";
        public const string Availability_Disabled = "Disabled, can not reach the smtp server.";
        /// <summary>
        /// CategoryIcon and HomePlainIcon use the same image; the other home icons differ by state.
        /// </summary>
        public const string CategoryIcon = "DllResources/TalnoTro/GUI/Content/extension_email.png";
        public const string HomeEnabledIcon = "DllResources/TalnoTro/GUI/Content/extension_email_ok.png";
        public const string HomeDisabledIcon = "DllResources/TalnoTro/GUI/Content/extension_email_inactive.png";
        public const string HomeDisconnectedIcon = "DllResources/TalnoTro/GUI/Content/extension_email_error.png";
        public const string HomePlainIcon = "DllResources/TalnoTro/GUI/Content/extension_email.png";
        public const string LoggerPrefix = "OutsideLine.EmailProvider.";
        /// <summary>
        /// Adds the id directly after the prefix with no separator. For example, id "A1" gives
        /// "OutsideLine.EmailProvider.A1".
        /// </summary>
        public static string GetLoggerName(string id)
        {
            return string.Format("{0}{1}", LoggerPrefix, id);
        }

        public static string GetTestEmailBody(string emailService, string ip, int port, int emailNumber)
        {
            return 
                @"Hello,<br>
                <br>
                If you have received this e-mail message, it means that your e-mail provider is up and running.<br>
                This e-mail was sent by " + emailService + @" e-mail provider from Ozeki Phone System XE to test the <br>
                availability of your e-mail service.<br>
                <br>
                You can login to this pbx from a web browser by typing the following URL: http://" 
                + ip + ":" + port +
                @"<br>
                <br>
                For more information, please visit www.pbx-vendor.example<br>
                <br>
                Ozeki Phone System XE<br>
                www.pbx-vendor.example<br>
                ------------------------------------------------------------------------<br>
                PBX: " + ip + ", Line: " + emailService + ", E-mail: #" + emailNumber;
        }

        /// <summary>
        /// Picks the line break to suit the body type: &lt;br&gt; for HTML, newline for plain text.
        /// For emailService "S", ip "H" and emailNumber 7, both forms end with "PBX: H, Line: S,
        /// E-mail: #7".
        /// </summary>
        public static string GetPostMailString(string emailService, string ip, int emailNumber, bool isbodyHtml)
        {
            if (isbodyHtml)
            {
                return "<br>------------------------------------------------------------------------<br>PBX: " + ip + ", Line: " + emailService + ", E-mail: #" + emailNumber;
            }
            else
            {
                return "\n------------------------------------------------------------------------\nPBX: " + ip + ", Line: " + emailService + ", E-mail: #" + emailNumber;
            }   
        }
    }
}
