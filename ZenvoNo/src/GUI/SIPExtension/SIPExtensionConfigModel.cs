/*
 * Holds the form data for creating or editing a SIP extension. Data-annotation and HTML attributes
 * drive the validation and rendering of each field, and a script file is attached to the page.
 * Every constructor leaves Enabled set and both user collections non-null. The constructors that
 * take an extension id copy it into ID, DisplayName and Username, so a new account shows its
 * number in all three until edited.
 */
using System.Collections.Generic;
using VeltaBex.GUI.ConfigGenerator;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using EltaTor.ConfigGenerator.Attributes;

namespace ZenvoNo.GUI.SIPExtension
{
    [HtmlAttribute(IncludeJavascript = "/DllResources/ZenvoNo/GUI/Scripts/sipextensionconfig.js")]
    internal class SIPExtensionConfigModel : IConfigModel
    {
        /// <summary>
        /// Non-null collections let callers Add to UserIDs and AvailableUsers without null checks.
        /// A new extension defaults to enabled.
        /// </summary>
        public SIPExtensionConfigModel()
        {
            this.Enabled = true;
            this.AvailableUsers = new Dictionary<string, string>();
            this.UserIDs = new List<string>();
        }

        public SIPExtensionConfigModel(string extensionId, string authorizationName, string password)
            : this()
        {
            this.DisplayName = extensionId;
            this.ID = extensionId;
            this.Username = extensionId;
            this.UserIDs = new List<string>();
            this.AuthorizationName = authorizationName;
            this.Password = password;
            this.AvailableUsers = new Dictionary<string, string>();
        }

        /// <summary>
        /// Chains through the three-argument constructor, so it differs from it only in Enabled.
        /// </summary>
        public SIPExtensionConfigModel(string extensionId, string authorizationName, string password, bool enable)
            : this(extensionId, authorizationName, password)
        {
            this.Enabled = enable;
        }

        /// <summary>
        /// The pattern accepts digits only: "1001" passes and "10a1" fails. An empty value is left
        /// to Required, because the regular-expression check passes on null or empty. The field is
        /// read-only in the form.
        /// </summary>
        [Group("Account", "Please specify the SIP account details to use for this extension. A SIP telephone, SIP softphone or SIP client software can connect to the PBX using the information provided below.")]
        [RegularExpression("^[0-9]+$", ErrorMessage = "This extension number is not valid")]
        [Display(Name = "Phone number", Description = "SIP username")]
        [Required]
        [HtmlAttribute(Readonly = "readonly")]
        public string ID { get; set; }

        [HtmlAttribute(SameAsProperty = "ID")]
        [Required]
        [StringLength(100)]
        [Display(Name = "Authorization name")]
        [DataMember]
        public string AuthorizationName { get; set; }

        [DataType(DataType.Password)]
        [DataMember]
        public string Password { get; set; }

        [ScaffoldColumn(true)]
        [DataMember]
        [System.Obsolete("Meg kell szuntetni. Ez eredetileg a SIP extension username, ami ugyanaz, mint a LocalExtension, viszont tobb helyen az Office User ID-t jelenti, illetve van, hogy ures az erteke.")]
        public string Username { get; set; }

        [ScaffoldColumn(true)]
        [DataMember]
        public string LastIPAddress { get; set; }

        [DataMember]
        [ScaffoldColumn(true)]
        public string UserAgentName { get; set; }

        [DataMember]
        [ScaffoldColumn(true)]
        public bool Enabled { get; set; }

        [DataMember]
        [ScaffoldColumn(true)]
        public string DisplayName { get; set; }

        /// <summary>
        /// Combobox options. The config generator puts "None" first, followed by each username.
        /// </summary>
        [DataMember]
        [Display(Name = "User")]
        [DataType("ComboBox")]
        public List<string> UserIDs { get; set; }

        /// <summary>
        /// Rendered as a link whose click calls the page function ShowAvailableUsers().
        /// </summary>
        [DataType("Link"), Display(Name = "", ShortName = "Find user", Prompt = "#"), HtmlAttribute(OnClick = "ShowAvailableUsers();")]
        [DataMember]
        public string UserID { get; set; }

        /// <summary>
        /// Username-to-full-name pairs, shown through a custom view.
        /// </summary>
        [DataMember]
        [HtmlAttribute(CustomView = "~/GUI/Views/SIPAvailableUsers.cshtml")]
        public Dictionary<string, string> AvailableUsers { get; set; }

        [ScaffoldColumn(true)]
        public ConfigHeader Header { get; set; }
    }
}
