/*
 * Holds the ring group settings that the config generator form edits and that travel through
 * data-contract serialization. Attributes on each property drive validation, labels, form grouping
 * and rendering, and Members also carries XML array names and a custom view. Only members marked
 * DataMember belong to the data contract, so Header is left out of it. The parameterless
 * constructor gives empty collections and a 30-second ring time. The other constructor takes id,
 * strategy, members, enabled flag and description from the caller and leaves RingTime at 0.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using EltaTor.ConfigGenerator.Attributes;
using VeltaBex.Config.RingGroup;

namespace ZenvoNo.GUI.RingGroup
{
    [DataContract]
    [Html(IncludeJavascript = "DllResources/ZenvoNo/GUI/Scripts/ringingGroupConfig.js")]
    public class RingGroupConfigGeneratorModel : VeltaBex.GUI.ConfigGenerator.IConfigModel
    {
        public RingGroupConfigGeneratorModel()
        {
            // Collections start empty rather than null, so the controller can add to
            // AvailableMembers and the view can enumerate the lists at once.
            Members = new List<string>();
            CustomMembers = new List<string>();
            AvailableMembers = new Dictionary<string, string>();
            RingTime = 30;
        }

        public RingGroupConfigGeneratorModel(string extension, string displayName, RingingStrategyType strategy, List<string> members, bool enabled, string description = "")
        {
            ID = extension;
            RingingStrategy = strategy;
            // The caller's list is stored as given, so later changes the caller makes to it show
            // through this property.
            Members = members;
            Enabled = enabled;
            Description = description;
            CustomMembers = new List<string>();
            // AvailableMembers starts empty here as well; the config generator controller fills it
            // after building the model.
            AvailableMembers = new Dictionary<string, string>();
        }

        /// <summary>
        /// Only digits pass, so "204" is accepted and "20a" or an empty value is rejected; the
        /// field is rendered read-only.
        /// </summary>
        [RegularExpression("^[0-9]+$", ErrorMessage = "This extension number is not valid")]
        [Display(Name = "Extension phone number")]
        [Html(Readonly = "readonly")]
        [Required]
        [DataMember]
        [Group("Ring group settings", "Please specify these general settings of the ring group.")]
        public string ID { get; set; }

        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Inclusive range from -1 to 3600, so 3600 passes and 3601 fails validation.
        /// </summary>
        [Range(-1, 3600)]
        [Required]
        [Display(Name = "Ring time (in seconds)")]
        [DataMember]
        public int RingTime { get; set; }

        [DataType("ComboBox")]
        [DataMember]
        public RingingStrategyType RingingStrategy { get; set; }

        [Display(Name = "Call member if busy")]
        [DataMember]
        public bool CallBusyMembers { get; set; }

        [DataType("RadioList")]
        [Group("Ring group type", "Please select what type of ring group you wish to configure.")]
        [DataMember]
        [Display(Name = "Ring group type")]
        public RingGroupType RingGroupType { get; set; }

        [DataMember]
        [Html(CustomView = "~/GUI/Views/RingGroup.cshtml")]
        // xml serialization
        [XmlArray("Members")]
        [XmlArrayItem("Member", typeof(string))]
        [Group("Members", "You can configure the ring group members below. Choose an extension from the 'available extensions list' (or specify a custom phone number) and click 'Add' to add the extension to the members list.")]
        public List<string> Members { get; set; }

        [DataMember]
        [ScaffoldColumn(true)]
        public List<string> CustomMembers { get; set; }

        /// <summary>
        /// Maps extension id to the label shown in the available-members list, for example "201" to
        /// "201 - SIP extension".
        /// </summary>
        [ScaffoldColumn(true)]
        [DataMember]
        public Dictionary<string, string> AvailableMembers { get; set; }

        [DataMember]
        [ScaffoldColumn(true)]
        public bool Enabled { get; set; }

        /// <summary>
        /// Carries no DataMember attribute, so data-contract serialization skips it.
        /// </summary>
        [ScaffoldColumn(true)]
        public VeltaBex.GUI.ConfigGenerator.ConfigHeader Header { get; set; }
    }
}
