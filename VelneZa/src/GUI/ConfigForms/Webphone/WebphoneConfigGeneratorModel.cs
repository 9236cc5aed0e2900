/*
 * Form model for creating and editing a webphone connection; its attributes drive how the config
 * generator renders, groups, pages and validates each field.
 * WebphoneExtensionConfigGeneratorController fills it from a stored WebphoneConfig and reads it
 * back. Several properties without DataMember, such as the image type, the HTTP override and the
 * port fields, are set by that controller from other data.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using GarmeNia.Settings.Attributes;
using EltaTor.ConfigGenerator.Attributes;
using VelneZa.Config;
using VeltaBex;
using VeltaBex.GUI.Abstract;
using VeltaBex.GUI.ConfigGenerator;
using GarmeNia.WCF;
using EltaTor;
using System.Web.Mvc;
using GarmeNia;
using VeltaBex.GUI.User;

namespace VelneZa.GUI.ConfigForms.Webphone
{
    [HtmlAttribute(IncludeJavascript = "/DllResources/VelneZa/GUI/Scripts/webphone_config.js;")]
    [DataContract]
    public class WebphoneConfigGeneratorModel : IConfigModel
    {
        /// <summary>
        /// Defaults to the DTMF webphone and creates both lists empty, so the controller can append
        /// to them without null checks.
        /// </summary>
        public WebphoneConfigGeneratorModel()
        {
            WebphoneType = WebphoneType.DTMFWebphone;
            InputFields = new List<VelneZa.Config.InputField>();
            CurrentInputFields = new List<string>();
        }

        /// <summary>
        /// Allowed names are one or more ASCII letters, digits, underscores or hyphens, so
        /// "sales_1" passes and "sales 1" fails; the field is rendered read-only.
        /// </summary>
        [Group("Identification", "Specify a unique name for this connection. It cannot contain spaces and special characters.")]
        [ConfigField(Name = "ConnectionName")]
        [Display(Name = "Connection name")]
        [RegularExpression("^[A-Za-z0-9_-]+$", ErrorMessage = "This connection name is not valid.")]
        [Required()]
        [Html(Readonly = "readonly")]
        [DataMember]
        public string ID { get; set; }

        /// <summary>
        /// Holds every InputField choice shown in the check list, while CurrentInputFields holds
        /// the names of the selected ones.
        /// </summary>
        [Display(Name = "Input fields")]
        [DataType("CheckListBox")]
        [Group("Input fields", "Select input fields for your visitor identification")]
        [Html(Style = "border:0px;margin-top:7px")]
        [DataMember]
        public List<InputField> InputFields { get; set; }

        /// <summary>
        /// Filled from the stored config when the form opens and replaced by the posted
        /// comma-separated value when it is saved.
        /// </summary>
        [ScaffoldColumn(true)]
        public List<string> CurrentInputFields { get; set; }

        /// <summary>
        /// The controller chooses BuiltIn or Custom from WebsiteUrlOnline and, on save, sets both
        /// image paths according to this choice.
        /// </summary>
        [DataType("RadioList")]
        [Display(Name = "Webphone image type", Description = "Use built in operator status display button to display operator availability on your website. (dimensions: 170x80)")]
        [Group("Website button configuration", "Please specify which buttons should be displayed on the webpage.")]
        [PageAttribute("Website button")]
        [Html(CustomView = "~/GUI/Views/WebsiteButtons.cshtml")]
        public ImageType WebphoneImageType { get; set; }

        [Display(Name = "Online picture file", Description = "Upload a picture file to display when an operator is available.")]
        [ScaffoldColumn(true)]
        [DataType("Upload")]
        [DataMember]
        [Required()]
        public string WebsiteUrlOnline { get; set; }

        [Display(Name = "Offline picture file", Description = "Upload a picture file to display when no operators are available.")]
        [ScaffoldColumn(true)]
        [DataType("Upload")]
        [DataMember]
        [Required()]
        public string WebsiteUrlOffline { get; set; }

        [Display(Description = "Do not display webphone image if no operator is on-line.")]
        [DataMember]
        [ScaffoldColumn(true)]
        public bool DoNotDisplayOfflineImage { get; set; }

        [ScaffoldColumn(true)]
        public bool DoNotCheckOperatorAvailability { get; set; }

        [DataMember]
        [ScaffoldColumn(true)]
        public string DefaultRingGroup { get; set; }

        [DataType("RadioList")]
        [Display(Name = "Webphone type", Description = "Select the user interface for the webphone.")]
        [Group("Webphone type", "Please specify what type of webphone would you like to use.")]
        [Html(CustomView = "~/GUI/Views/WebphoneType.cshtml")]
        [DataMember]
        [Required()]
        [PageAttribute("Webphone")]
        public WebphoneType WebphoneType { get; set; }

        /// <summary>
        /// When unchecked, the form disables the port field and the HTTPS checkbox; the controller
        /// turns it on when the webphone already has ports of its own.
        /// </summary>
        [Display(Name = "Override default settings", Description = "Default settings: webphone served on same port like graphical user interface.")]
        [Group("Configuration", "The following configurations are global configuration properties and will be used for all webphone outside line.")]
        [PageAttribute("HTTP")]
        [Html(DisableEntityIfFalse = "HTTPServerPort;HTTPSEnabled")]
        public bool OverrideHTTP { get; set; }

        /// <summary>
        /// A single text field for the port: it is read as the HTTPS port when HTTPSEnabled is set
        /// and as the HTTP port otherwise.
        /// </summary>
        [Display(Name = "Server port")]
        [Html(Disabled = "disabled")]
        public string HTTPServerPort { get; set; }

        [Display(Name = "Use HTTPS instead of HTTP")]
        [Html(DisableEntityIfFalse = "HTTPSServerPort", Disabled = "disabled")]
        public bool HTTPSEnabled { get; set; }

        [ScaffoldColumn(true)]
        public ConfigHeader Header { get; set; }
    }
}
