using System.ComponentModel.DataAnnotations;
using VeltaBex.GUI.ConfigGenerator;
using VeltaBex.NotificationManager;
using EltaTor.ConfigGenerator.Attributes;

namespace ZenvoNo.GUI.SystemNotifications
{
    /// <summary>
    /// Form model of one notification rule; the destinations are edited one per line.
    /// </summary>
    public class SystemNotificationConfigGeneratorModel : IConfigModel
    {
        [DataType("Hidden")]
        public string ID { get; set; }

        [Group("Notification", "Who gets notified, and how.")]
        [Display(Name = "Profile name")]
        [Required]
        public string ProfileName { get; set; }

        [Display(Name = "Notification type")]
        public NotificationType NotificationType { get; set; }

        [Display(Name = "Destinations", Description = "One e-mail address or phone number per line")]
        [DataType(DataType.MultilineText)]
        public string Destinations { get; set; }

        [Display(Name = "Aggregate notifications")]
        public bool Aggregate { get; set; }

        [Display(Name = "Aggregation interval")]
        public TimeIntervals AggregationInterval { get; set; }

        [Group("Events", "The events this rule sends notifications about.")]
        [Display(Name = "Outside line state changed")]
        public bool OutsideLineStateChanged { get; set; }

        [Display(Name = "Extension state changed")]
        public bool ExtensionStateChanged { get; set; }

        [Display(Name = "New version available")]
        public bool NewVersionAvailable { get; set; }

        [Display(Name = "Failed login attempt")]
        public bool FailedLoginAttempt { get; set; }

        [Display(Name = "Low disk space")]
        public bool LowDiskSpace { get; set; }

        [Display(Name = "Security violation")]
        public bool SecurityViolation { get; set; }

        [ScaffoldColumn(true)]
        public ConfigHeader Header { get; set; }
    }
}
