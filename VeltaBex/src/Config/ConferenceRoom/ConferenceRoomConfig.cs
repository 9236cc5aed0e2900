/*
 * Holds the settings of a conference room extension: its number, member cap, greeting and enabled
 * flag. The data contract attributes control serialization, and the annotation attributes drive
 * validation and how the settings form is shown. Header is kept out of the stored configuration.
 */
using System;
using System.ComponentModel.DataAnnotations;
using VeltaBex.GUI.ConfigGenerator;
using GarmeNia.Settings.Attributes;
using System.Runtime.Serialization;
using EltaTor.ConfigGenerator.Attributes;


namespace VeltaBex.Config.ConferenceRoom
{
    [ConfigClass]
    [DataContract]
    public class ConferenceRoomConfig : EventArgs, IBaseExtensionConfig, IConfigModel
    {
        /// <summary>
        /// The chained constructor runs first with an empty ID, enabled, 0 members and an empty
        /// greeting. The body then replaces the greeting and cap, so the defaults pass validation:
        /// 5 is within 1–50, and the greeting has 31 characters, within 20–100.
        /// </summary>
        public ConferenceRoomConfig() : this("", "", true, 0, "")
        {
            GreetingMessage = "Welcome to the conference room.";
            MaxMembers = 5;
        }


        public ConferenceRoomConfig(string localExtension, string displayName, bool enabled, int maxMembers, string greetingMessage )
        {
            ID = localExtension;
            Enabled = enabled;
            MaxMembers = maxMembers;
            GreetingMessage = greetingMessage;
        }


        [DataMember]
        [RegularExpression("^[0-9]+$", ErrorMessage = "This extension number is not valid")]
        [Required]
        [Display(Name = "Extension phone number")]
        [GroupAttribute("Settings", "Conference room is an extension which can be called by several extensions and connect to them.")]
        [HtmlAttribute(Readonly = "readonly")]
        public string ID { get; set; }


        /// <summary>
        /// The setter is private, so in code only the constructors assign the cap.
        /// </summary>
        [Range(1, 50)]
        [Required]
        [DataMember]
        [DisplayAttribute(Name = "Max. members", Description = "Maximum number of members who can join the conference room.")]
        public int MaxMembers { get;  private set; }

        [Required]
        [StringLength(100,MinimumLength=20)]
        [DataMember]
        [DataType("TextArea")]
        [DisplayAttribute(Description = "The message that will be played when entering the conference room.")]
        public string GreetingMessage { get; private set; }

        [DataMember]
        [ScaffoldColumn(true)]
        public bool Enabled { get; set; }


        /// <summary>
        /// Excluded from the configuration by ConfigIgnoreField, and with no DataMember it is not
        /// written by the data contract serializer either.
        /// </summary>
        [ConfigIgnoreField]
        [ScaffoldColumn(true)]
        public ConfigHeader Header { get; set; }
    }
}
