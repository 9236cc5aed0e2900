/*
 * Form model for subscribing an API extension to event notifications. ApiExtensions is the list of
 * extensions offered in the combo box, and ApiExtension is the chosen one that keys the stored
 * notifier. The URL fields are copied to the matching HttpNotifier settings. The page loads an
 * extra script, and AddLink renders a link to the page for creating a new API extension.
 */
using VeltaBex.GUI.ConfigGenerator;
using EltaTor;
using EltaTor.ConfigGenerator;
using EltaTor.ConfigGenerator.Attributes;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace DradaRia.GUI
{
    [DataContract]
    [Html(IncludeJavascript = "/DllResources/DradaRia/GUI/Scripts/notifierConfigJs.js",Title="Subscribe for PBX events")]
    public class HttpNotifierConfigGeneratorModel : IConfigModel
    {
        /// <summary>
        /// Enabled defaults to true for new subscriptions. The list starts empty rather than null
        /// so the controller can add the selectable extensions straight away.
        /// </summary>
        public HttpNotifierConfigGeneratorModel()
        {
            Enabled = true;
            ApiExtensions = new System.Collections.Generic.List<string>();
        }

        /// <summary>
        /// Marked read-only and required, and shown as a combo box under the notification URLs
        /// group.
        /// </summary>
        [Html(Readonly = "readonly")]
        [DataType("ComboBox")]
        [DataMember]
        [Required]
        [Group("API extension notification URLs")]
        [Display(Name = "API extension")]
        public System.Collections.Generic.List<string> ApiExtensions { get; set; }

        /// <summary>
        /// Not a data member, so it is not serialized. Its Prompt value is the link target and its
        /// ShortName is the link text.
        /// </summary>
        [DataType("Link")]
        [Html]
        [Display(Name = "", ShortName = "Add new API extension", Prompt = "/APIExtensionDetails/DetailsIndex")]
        public string AddLink { get; set; }

        [Html(Style = "min-width:450px")]
        [DataMember]
        [Display(Name = "Error notification URL",Description = "Error URL to request when invalid response sent the requested sent by the system.")]
        public string ErrorUrl { get; set; }


        /// <summary>
        /// The ScaffoldColumn fields are carried as hidden state; ApiExtension holds the extension
        /// selected in ApiExtensions and serves as the entity key.
        /// </summary>
        [ScaffoldColumn(true)]
        [DataMember]
        public string ID { get; set; }

        [DataMember]
        [ScaffoldColumn(true)]
        public bool Enabled { get; set; }

        [DataMember]
        [Required]
        public string ApiExtension { get; set; }

        [DataMember]
        [Html(Style = "min-width:450px")]
        [Display(Name = "Incoming call URL", Description = "URL to request when the selected API extension receives an incoming call. If persistent response for incoming calls option is checked, the provided GartaTor will be used instead of this URL.")]
        public string IncomingCallUrl { get; set; }

        [Display(Name = "Incoming message URL", Description = "URL to request when the selected API extension receives an incoming message.")]
        [Html(Style = "min-width:450px")]
        [DataMember]
        public string IncomingMessageUrl { get; set; }

        /// <summary>
        /// Not a data member, so it is left out of the serialized model.
        /// </summary>
        [ScaffoldColumn(true)]
        public ConfigHeader Header { get; set; }
    }
}
