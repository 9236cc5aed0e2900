/*
 * Holds the SMTP settings used to send e-mail for one connection, with data-annotation attributes
 * that drive the generated settings form and its validation, and DataMember attributes that carry
 * the values through serialization. The server fields have private setters, so outside code sets
 * them only through the full constructor, while the sent counter, ClientInfo and Enabled stay
 * writable. IsValidSmtp starts false and outside code can raise it only through
 * SetIsValidSmtPtoTrue; nothing shown lowers it again.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using VeltaBex.GUI.ConfigGenerator;
using GarmeNia.Encryption;
using GarmeNia.Settings.Attributes;
using EltaTor.ConfigGenerator.Attributes;

namespace VeltaBex.Config.Email
{
    [ConfigClass()]
    [DataContract()]
    [Html(IncludeJavascript = "/DllResources/TalnoTro/GUI/Scripts/EmailConfigTest.js")]
    public class EmailConfig : EventArgs, IBaseExtensionConfig, IConfigModel
    {

        #region Constructors
        /// <summary>
        /// Defaults for a new connection: port 25, no messages sent, enabled.
        /// </summary>
        public EmailConfig()
        {
            Port = 25;
            NumberOfSentMessages = 0;
            Enabled = true;
        }

        
        /// <summary>
        /// Unlike the parameterless constructor this one does not set Enabled, so it stays false;
        /// localExtension becomes the ID.
        /// </summary>
        public EmailConfig(string sMTPServerName, int port, AuthenticationType authenticationType, SSLType sSLType,
                           string userName, string password, string defaultSenderAddress, string localExtension)                                     
        {
            SMTPServerName = sMTPServerName;
            Port = port;
            AuthenticationType = authenticationType;
            SSLType = sSLType;
            UserName = userName;
            Password = password;
            IsValidSmtp = false;
            DefaultSenderAddress = defaultSenderAddress;
            ID = localExtension; 
        }

        #endregion

        #region Properties

        /// <summary>
        /// The pattern allows only letters, digits, underscore and hyphen, so "smtp_1" passes and
        /// "my smtp" fails; the form shows the field read-only.
        /// </summary>
        [Required]
        [DataMember]
        [Display(Name = "Connection name")]
        [Group("Identification", "Specify a unique name for this connection. This can be the name of the VoIP service provider you connect to, or the hostname of the pbx system that serves this account. It cannot contain spaces and special characters.")]
        [RegularExpression(@"^[A-Za-z0-9_-]+$", ErrorMessage = "This connection name is not valid.")]
        [ConfigField(Name = "ConnectionName")]
        [Html(Readonly = "readonly")]
        public string ID { get; set; }

        [DataMember()]
        [Required]
        [Display(Name = "SMTP server name", Description = "e.g: smtp.gmail.com, smtp.mycompany.com")]
        [Group("SMTP server settings", "Ozeki Phone system XE sends notifications in e-mail about missed calls, conference requests, faxes and password reminders. Please specify the SMTP Server to use for sending e-mails.")]                
        public string SMTPServerName { get; private set; }

        [DataMember()]
        [Display(Name = "SSL", Description = "Type of connection")]
        [DataType("ComboBox")]
        public SSLType SSLType { get; private set; }

        [DataMember()]
        [Required]
        [Display(Name="Port", Description = "e.g: 25, 587, 465")]
        public int Port { get; private set; }

        [DataMember()]
        [Display(Name = "Authentication", Description = "authentication type for your server")]
        [DataType("ComboBox")]
        public AuthenticationType AuthenticationType { get; private set; }

        [DataMember()]        
        public string UserName { get; private set; }

        [Encrypt()]
        [DataMember()]
        [DataType(DataType.Password)]
        public string Password { get; private set; }

        /// <summary>
        /// The part after the last dot must be 2 to 4 letters, so a domain ending in ".com" passes
        /// and one ending in ".museum" fails.
        /// </summary>
        [DataMember()]
        [Display(Description = "Use this in outgoing e-mails, if sender is not given")]
        [RegularExpression(@"^[a-zA-Z0-9._%+-]+@[a-zA-Z0-9.-]+\.[a-zA-Z]{2,4}$", ErrorMessage = "This e-mail address is not valid.")]
        public string DefaultSenderAddress { get; private set; }

        /// <summary>
        /// Read-only in the form and placed on the Advanced page; nothing in this class changes it
        /// after construction.
        /// </summary>
        [Group("Testing", "These features help you test your SMTP settings.")]
        [Html(Readonly = "readonly")]
        [DataMember()]
        [EltaTor.ConfigGenerator.Attributes.Page("Advanced")]
        [Display(Name="Sent messages")]
        public int NumberOfSentMessages { get; set; }
        
        [DataMember()]
        [ScaffoldColumn(true)]
        public string ClientInfo { get; set; }
        
        [ScaffoldColumn(true)]
        [DataMember()]
        public bool IsValidSmtp { get; private set; }

        [DataMember()]
        [ScaffoldColumn(true)]
        public bool Enabled { get; set; }


        /// <summary>
        /// Kept out of the config file by ConfigIgnoreField and, lacking DataMember, out of
        /// data-contract serialization too.
        /// </summary>
        [ScaffoldColumn(true)]
        [ConfigIgnoreFieldAttribute()]
        public ConfigHeader Header { get; set; }

        #endregion

        #region Methods

        public void SetIsValidSmtPtoTrue()
        {
            IsValidSmtp = true;
        }

        #endregion
    }
}
