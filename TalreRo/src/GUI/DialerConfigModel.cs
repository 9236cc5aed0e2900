/*
 * View model for the dialer extension form in the web GUI, serialized through its data contract.
 * Validation and display attributes drive the generated form, and the Html attribute pulls in two
 * scripts; Members and CustomMembers are drawn by custom views.
 */
using VeltaBex.GUI.ConfigGenerator;
using EltaTor.ConfigGenerator.Attributes;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Web.Mvc;

namespace TalreRo.GUI
{
    [DataContract]
    [Html(IncludeJavascript = "/DllResources/TalreRo/GUI/Scripts/dialerConfig.js;DllResources/ZenvoNo/GUI/Scripts/ringingGroupConfig.js")]
    public class DialerConfigModel : IConfigModel
    {
        /// <summary>
        /// Collections start non-null, so the controller can add to Members and AvailableMembers
        /// directly.
        /// </summary>
        public DialerConfigModel()
        {
            Enabled = true;
            Members = new List<string>();
            AvailableMembers = new Dictionary<string, string>();
            CustomMembers = new List<string>();
        }

        /// <summary>
        /// Required, digits only, and shown read-only on the form.
        /// </summary>
        [Required]
        [RegularExpression("^[0-9]+$", ErrorMessage = "This extension number is not valid")]
        [DataMember]
        [Display(Name="Phone number")]
        [Html(Readonly="readonly")]
        [Group("Settings", "Please specify these general settings for this dialer extension.")]
        public string ID { get; set; }

        /// <summary>
        /// The pattern accepts one to four digits; a stored 0 is shown as 5 by the controller.
        /// </summary>
        [Required]
        [RegularExpression(@"^\d{1,4}$", ErrorMessage = "Please enter a number between 1 and 9999")]
        [DataMember]
        [Display(Name = "Max simultaneous calls")]
        public int MaxSimultaneousCalls { get; set; }

        [DataType("RadioList")]
        [Display(Name = "Dialer behaviour")]
        [DataMember]
        [ScaffoldColumn(true)]
        public DialerBehaviour DialerBehaviour { get; set; }

        /// <summary>
        /// Custom phone numbers; the controller adds them to both the selected and the custom agent
        /// lists of the config.
        /// </summary>
        [DataMember]
        [Html(CustomView = "~/GUI/Views/AvailableExtensions.cshtml")]
        public List<string> CustomMembers { get; set; }

        [Group("Members", "You can configure the ring group members below. Choose an extension from the 'available extensions list' (or specify a custom phone number) and click 'Add' to add the extension to the members list.")]
        [DataMember]
        [Html(CustomView = "~/GUI/Views/RingGroup.cshtml")]
        public List<string> Members { get; set; }
        /// <summary>
        /// Maps an extension ID to its display label; the controller fills and sorts it.
        /// </summary>
        [DataMember]
        [ScaffoldColumn(true)]
        public Dictionary<string, string> AvailableMembers { get; set; }

        [DataMember]
        [ScaffoldColumn(true)]
        public bool Enabled { get; set; }

        [DataMember]
        [ScaffoldColumn(true)]
        public string GartatorScript { get; set; }

        [ScaffoldColumn(true)]
        [DataMember]
        public string SelectedAudioFile { get; set; }

        [DataMember]
        [ScaffoldColumn(true)]
        public ConfigHeader Header { get; set; }
    }
}
