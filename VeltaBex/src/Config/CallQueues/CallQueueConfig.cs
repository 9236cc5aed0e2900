/*
 * Holds the settings of one call queue as a data contract: ringing strategy, member lists, intro
 * prompt, position announcements, the wait limit and what happens on timeout. Both constructors
 * fill every value that the validation attributes check, so a new instance is usable without
 * further setup. Deriving from EventArgs lets the same object be passed as an event payload.
 * Neither constructor registers the object anywhere, so the caller must store it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using VeltaBex.GUI.ConfigGenerator;
using GarmeNia.Settings.Attributes;
using GarmeNia.Settings;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using EltaTor.ConfigGenerator.Attributes;



namespace VeltaBex.Config.CallQueues
{
    /// <summary>
    /// Configuration for a Call queue.
    /// </summary>
    [DataContract]
    [ConfigClass]
    public class CallQueueConfig : EventArgs, IBaseExtensionConfig
    {
        /// <summary>
        /// Initializes a new CallQueueConfig instance.
        /// </summary>
        /// <remarks>Using this constructor does NOT add this new object to the plugin configurations</remarks>
        public CallQueueConfig()
        {
            // Both lists start empty rather than null, so callers can add members straight away.
            Members = new List<string>();
            CustomMembers = new List<string>();
            EnableIntroPrompt = false;
            // This constructor turns position announcements on, but the parameterised constructor
            // defaults announcePositionAlerting to false, so the two paths give different
            // defaults.
            AnnouncePositionAlerting = true;
            AnnouncementInterval = 60;
            MaximumQueueWaitTime = 1800;
            // Only the prompt text is set to empty; IntroPromptFile, MusicOnHoldFile and
            // Description stay null on this path.
            IntroPromptText = "";
            Enabled = true;
            // The timeout defaults to speaking TimeoutTextToSpeech; TimeoutBlindTransferNumber is
            // left null.
            TimeoutBehaviour = CallQueueTimeoutBehaviour.TextToSpeech;
            TimeoutTextToSpeech = "We are sorry, but all the line are still busy. Please try to call again later, it is important to us. Good Bye!";
        }

        /// <summary>
        /// Initializes a new CallQueueConfig instance.
        /// </summary>
        /// <param name="extension"></param>
        /// <param name="displayName"></param>
        /// <param name="strategy"></param>
        /// <param name="members"></param>
        /// <param name="enabled"></param>
        /// <param name="description"></param>
        /// <param name="enableIntroPrompt"></param>
        /// <param name="introPromptFile"></param>
        /// <param name="introPromptText"></param>
        /// <param name="announcePositionAlerting"></param>
        /// <param name="announcementInterval"></param>
        /// <param name="musicOnHoldFile"></param>
        /// <param name="maximumQueueWaitTime"></param>
        /// <remarks>Using this constructor does NOT add this new object to the plugin configurations</remarks>
        public CallQueueConfig(string extension, string displayName, CallQueueRingingStrategyType strategy, List<string> members, bool enabled, string description = "",
                bool enableIntroPrompt = false, string introPromptFile = "", string introPromptText = "", bool announcePositionAlerting = false,
                int announcementInterval = 60, string musicOnHoldFile = "", int maximumQueueWaitTime = 1800)
        {
            // The extension number becomes the queue ID and must pass the digits-only pattern on
            // ID when validated.
            ID = extension;
            RingingStrategy = strategy;
            // The list is stored by reference, so later changes the caller makes to it show up in
            // this configuration.
            Members = members;
            Enabled = enabled;
            Description = description;
            EnableIntroPrompt = enableIntroPrompt;
            IntroPromptFile = introPromptFile;
            IntroPromptText = introPromptText;
            AnnouncePositionAlerting = announcePositionAlerting;
            AnnouncementInterval = announcementInterval;
            MusicOnHoldFile = musicOnHoldFile;
            MaximumQueueWaitTime = maximumQueueWaitTime;
            // These are the same timeout defaults as the parameterless constructor; IntroPrompt
            // and CallBusyMembers keep their type defaults (FILE and false).
            TimeoutBehaviour = CallQueueTimeoutBehaviour.TextToSpeech;
            TimeoutTextToSpeech = "We are sorry, but all the line are still busy. Please try to call again later, it is important to us. Good Bye!"; 
            CustomMembers = new List<string>();
        }

        #region Properties


        [Required]
        [DataMember]
        public CallQueueRingingStrategyType RingingStrategy { get; set; }
        /// <summary>
        /// XmlSerializer writes this as a Members element with one Member child per entry.
        /// </summary>
        [XmlArray("Members")]
        [XmlArrayItem("Member", typeof(string))]
        [Required]
        [DataMember]
        public List<string> Members { get; set; }
        
        /// <summary>
        /// Unlike Members, this list has no XML array attributes, so it uses the serializer's
        /// default element names.
        /// </summary>
        [DataMember]
        public List<string> CustomMembers { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public bool EnableIntroPrompt { get; set; }

        [DataMember]
        public string IntroPromptFile { get; set; }

        [DataMember]
        public string IntroPromptText { get; set; }

        /// <summary>
        /// Selects where the intro prompt comes from. Each value's HtmlAttribute links it to a
        /// matching input: an upload for IntroPromptFile or a text box for IntroPromptText.
        /// EnumMember writes the values as "0" and "1".
        /// </summary>
        [DataContract]
        public enum IntroPromptType
        {
            [EnumMember(Value="0")]
            [HtmlAttribute(AdditionalUploadFor="IntroPromptFile")]
            [Display(Name="Intro prompt file")]
            FILE = 0,

            [EnumMember(Value="1")]
            [Display(Name = "Intro prompt text")]
            [HtmlAttribute(AdditionalTextBoxFor = "IntroPromptText")]
            TEXT = 1
        }


        /// <summary>
        /// Neither constructor sets this, so it starts as FILE (0).
        /// </summary>
        [DataMember]
        public IntroPromptType IntroPrompt { get; set; }

        [DataMember]
        public bool AnnouncePositionAlerting { get; set; }

        /// <summary>
        /// Validation accepts 0 through 3600 inclusive; both constructors default to 60.
        /// </summary>
        [Range(0,3600)]
        [DataMember]
        public int AnnouncementInterval { get; set; }


        [DataMember]
        public string MusicOnHoldFile { get; set; }


        /// <summary>
        /// Accepts 0 through 18000 inclusive; both constructors default to 1800.
        /// </summary>
        [Required]
        [Range(0, 18000)]
        [DataMember]
        public int MaximumQueueWaitTime { get; set; }

        [DataMember]
        public bool CallBusyMembers { get; set; }

        [DataMember]
        public bool Enabled { get; set; }



        [DataMember]
        public CallQueueTimeoutBehaviour TimeoutBehaviour { get; set; }

        [DataMember]
        public string TimeoutTextToSpeech { get; set; }

        [DataMember]
        public string TimeoutBlindTransferNumber { get; set; }


        #endregion


        /// <summary>
        /// Validation requires digits only, such as "1200". A null or empty ID still passes,
        /// because RegularExpressionAttribute skips empty values and this property has no
        /// [Required].
        /// </summary>
        [DataMember]
        [RegularExpression("^[0-9]+$", ErrorMessage = "This extension number is not valid")]
        public string ID { get; set; }

    }
}
