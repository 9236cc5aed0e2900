/*
 * Configures one ringing group: its numeric ID, its member lists, its ringing strategy and its
 * ring time, with annotations that validation can check. Members serialize to XML as a Members
 * element holding Member items.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.Contracts;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using GarmeNia.Settings.Attributes;

namespace VeltaBex.Config.RingGroup
{
    [DataContract]
    [ConfigClass]
    public class RingingGroupConfig : System.EventArgs, VeltaBex.Config.IBaseExtensionConfig
    {

        /// <summary>
        /// A new group starts with empty member lists, a RingTime of 30 and Enabled set.
        /// </summary>
        public RingingGroupConfig()
        {
            Members = new List<string>();
            CustomMembers = new List<string>();
            RingTime = 30;
            Enabled = true;
        }

        /// <summary>
        /// Keeps the caller's members list itself, so later changes to that list show here;
        /// RingTime stays at the int default of zero, and RingGroupType becomes Standard.
        /// </summary>
        public RingingGroupConfig(string extension, string displayName, RingingStrategyType strategy,
                                  List<string> members, bool enabled, string description = "")
        {
            ID = extension;
            RingingStrategy = strategy;
            Members = members;
            Enabled = enabled;
            Description = description;
            RingGroupType = Config.RingGroup.RingGroupType.Standard;
            CustomMembers = new List<string>();
        }

        [DataMember]
        [Required]
        public RingingStrategyType RingingStrategy { get; set; }



        [Required]
        [XmlArray("Members")]
        [XmlArrayItem("Member", typeof(string))]
        [DataMember]
        public List<string> Members { get; set; }

        [DataMember]
        public List<string> CustomMembers { get; set; }

        /// <summary>
        /// Both bounds are inclusive, so -1 and 3600 pass validation while 3601 fails.
        /// </summary>
        [Required]
        [Range(-1, 3600)]
        [DataMember]
        public int RingTime { get; set; }

        [DataMember]
        public RingGroupType RingGroupType { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public bool Enabled { get; set; }

        [DataMember]
        public bool CallBusyMembers { get; set; }

        /// <summary>
        /// Only digits are accepted: "0123" passes, while "12a" fails.
        /// </summary>
        [Required]
        [RegularExpression("^[0-9]+$", ErrorMessage = "This extension number is not valid")]
        [DataMember]
        public string ID { get; set; }
    }
}
