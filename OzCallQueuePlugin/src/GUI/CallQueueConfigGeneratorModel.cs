using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using VeltaBex.Config.CallQueues;
using VeltaBex.GUI.ConfigGenerator;
using EltaTor.ConfigGenerator;
using EltaTor.ConfigGenerator.Attributes;

namespace OzCallQueuePlugin.GUI
{
    /// <summary>
    /// Form model of a call queue; properties named as in CallQueueConfig are copied both ways by
    /// the generator base. Members come from the posted form, AvailableMembers from the controller.
    /// </summary>
    [DataContract]
    public class CallQueueConfigGeneratorModel : IConfigModel
    {
        public CallQueueConfigGeneratorModel()
        {
            AvailableMembers = new Dictionary<string, string>();
            AnnouncePositionAlerting = true;
            AnnouncementInterval = 60;
            MaximumQueueWaitTime = 1800;
        }

        [ScaffoldColumn(true)]
        public ConfigHeader Header { get; set; }

        [Required]
        [RegularExpression("^[0-9]+$", ErrorMessage = "This extension number is not valid")]
        [Display(Name = "Extension")]
        [DataMember]
        public string ID { get; set; }

        [Display(Name = "Description")]
        [DataMember]
        public string Description { get; set; }

        [Display(Name = "Ringing strategy")]
        [DataMember]
        public CallQueueRingingStrategyType RingingStrategy { get; set; }

        [Display(Name = "Members")]
        [DataMember]
        public Dictionary<string, string> AvailableMembers { get; set; }

        [ScaffoldColumn(true)]
        public List<string> Members { get; set; }

        [Display(Name = "Call busy members")]
        [DataMember]
        public bool CallBusyMembers { get; set; }

        [Display(Name = "Enable intro prompt")]
        [DataMember]
        public bool EnableIntroPrompt { get; set; }

        [Display(Name = "Intro prompt")]
        [DataMember]
        public CallQueueConfig.IntroPromptType IntroPrompt { get; set; }

        [ScaffoldColumn(true)]
        [DataMember]
        public string IntroPromptFile { get; set; }

        [ScaffoldColumn(true)]
        [DataMember]
        public string IntroPromptText { get; set; }

        [Display(Name = "Announce position alerting")]
        [DataMember]
        public bool AnnouncePositionAlerting { get; set; }

        [Range(0, 3600)]
        [Display(Name = "Announcement interval (sec)")]
        [DataMember]
        public int AnnouncementInterval { get; set; }

        [DataType(DataType.Upload)]
        [Display(Name = "Music on hold")]
        [DataMember]
        public string MusicOnHoldFile { get; set; }

        [Required]
        [Range(0, 18000)]
        [Display(Name = "Maximum queue wait time (sec)")]
        [DataMember]
        public int MaximumQueueWaitTime { get; set; }

        [Display(Name = "On timeout")]
        [DataMember]
        public CallQueueTimeoutBehaviour TimeoutBehaviour { get; set; }

        [ScaffoldColumn(true)]
        [DataMember]
        public string TimeoutTextToSpeech { get; set; }

        [ScaffoldColumn(true)]
        [DataMember]
        public string TimeoutBlindTransferNumber { get; set; }
    }
}
