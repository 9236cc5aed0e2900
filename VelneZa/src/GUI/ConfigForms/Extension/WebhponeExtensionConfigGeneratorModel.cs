/*
 * Describes the settings form for a webphone extension. Its attributes tell the config generator
 * the page, group, input type and validation for each field. The constructor turns on login and
 * the extension itself and starts both user collections empty rather than null. A user can be
 * picked from a combo box or through a "Find user" link whose click calls ShowAvailableUsers().
 * AvailableUsers feeds a custom view.
 */
namespace VelneZa.GUI.ConfigForms.Extension
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;

    using VeltaBex.Config.WebphoneExtension;
    using VeltaBex.GUI.ConfigGenerator;

    using EltaTor.ConfigGenerator.Attributes;

    using System.Linq;

    using DataType = System.ComponentModel.DataAnnotations.DataType;

    [Html(IncludeJavascript = "/DllResources/ZenvoNo/GUI/Scripts/sipextensionconfig.js")]
    public class WebhponeExtensionConfigGeneratorModel : IConfigModel
    {
        public WebhponeExtensionConfigGeneratorModel()
        {
            this.RequireLogin = true;
            this.Enabled = true;
            this.UserIDs = new List<string>();
            this.AvailableUsers = new Dictionary<string, string>();
        }

        /// <summary>
        /// Digits only: "1001" passes and "10a1" fails. The field is rendered read-only, so the
        /// number is not edited in this form.
        /// </summary>
        [Page("General")]
        [Group("Identification", "Specify an extension phone number and a password for this chat console. This information can be used to login from the installed chat console application into this PBX. You can download the chat console application from below and install it on any computer in your network.")]
        [DataMember]
        [Required]
        [Display(Name = "Extension phone number")]
        [RegularExpression("^[0-9]+$", ErrorMessage = "This extension number is not valid")]
        [Html(Readonly = "readonly")]
        public string ID { get; set; }

        /// <summary>
        /// Must be 8 to 50 characters long and is rendered as a password input.
        /// </summary>
        [DataMember]
        [Required]        
        [DataType(DataType.Password)]
        [StringLength(50, MinimumLength = 8)]
        public string Password { get; set; }

        [DataMember]
        public bool RequireLogin { get; set; }

        [DataMember]
        [DataType("ComboBox")]
        [Display(Name = "User")]
        public List<string> UserIDs { get; set; }
        
        /// <summary>
        /// Shown as a link with no label and the short name "Find user". Clicking it calls the
        /// ShowAvailableUsers script function.
        /// </summary>
        [DataMember]
        [DataType("Link")]
        [Html(OnClick = "ShowAvailableUsers();")]
        [Display(Name = "", ShortName = "Find user", Prompt = "#")]
        public string UserID { get; set; }

        /// <summary>
        /// Rendered by the SIPAvailableUsers view rather than as a standard input.
        /// </summary>
        [DataMember]
        [Html(CustomView = "~/GUI/Views/SIPAvailableUsers.cshtml")]
        public Dictionary<string, string> AvailableUsers { get; set; }

        [ScaffoldColumn(true)]
        [DataMember]
        public bool Enabled { get; set; }
        
        /// <summary>
        /// Rendered as a radio list with one choice per WebphoneExtensionType value.
        /// </summary>
        [Group("Webphone extension type", "Please specify what type of webphone extension would you like to use.")]
        [DataMember]
        [DataType("RadioList")]
        public WebphoneExtensionType WebphoneExtensionType { get; set; }

        [DataMember]
        [ScaffoldColumn(true)]
        public string LastIPAddress { get; set; }

        [ScaffoldColumn(true)]
        public ConfigHeader Header { get; set; }
    }
}
