using System.Collections.Generic;
using CalroLor;

namespace ObraRel.Helpers
{
    /// <summary>
    /// SMTP settings of an e-mail domain.
    /// </summary>
    public class DefaultSMTPSettings
    {
        public string Domain { get; set; }
        public string SMTPServerName { get; set; }
        public int Port { get; set; }
        public ConfigEnums.SSLType SSL { get; set; }
        public ConfigEnums.AuthenticationType AuthenticationType { get; set; }
    }

    /// <summary>
    /// The published submission settings of common free e-mail services, offered in step 2 by the domain of the admin's address.
    /// </summary>
    public class SMTPDefaultSettingsHelper
    {
        public SMTPDefaultSettingsHelper()
        {
            DefaultSMTPSettings = new List<DefaultSMTPSettings>
            {
                Submission("gmail.com", "smtp.gmail.com"),
                Submission("outlook.com", "smtp-mail.outlook.com"),
                Submission("hotmail.com", "smtp-mail.outlook.com"),
                Submission("yahoo.com", "smtp.mail.yahoo.com")
            };
        }

        public List<DefaultSMTPSettings> DefaultSMTPSettings { get; private set; }

        private static DefaultSMTPSettings Submission(string domain, string server)
        {
            return new DefaultSMTPSettings
            {
                Domain = domain, SMTPServerName = server, Port = 587,
                SSL = ConfigEnums.SSLType.StartTls, AuthenticationType = ConfigEnums.AuthenticationType.PlainPassword
            };
        }
    }
}
