/*
 * Edit-form model for one call-recording rule, described by attributes that a config generator
 * turns into an HTML page with a helper script. Page and Group attributes sort the fields into
 * Settings, Recording condition and Security sections, an Advanced page and a Period page. Display
 * supplies labels, DataType picks the widget, and Required, Range and RegularExpression constrain
 * input. Many delivery options, such as the FTP and web server settings, carry
 * ScaffoldColumn(false), which in the DataAnnotations meaning keeps them out of automatic
 * scaffolding. The constructor gives every collection and the calendar a non-null starting value.
 */
using System.ComponentModel.DataAnnotations;
using EltaTor.ConfigGenerator;
using EltaTor.ConfigGenerator.Attributes;
using GarmeNia.ServiceLocator;
using VeltaBex;
using VeltaBex.GUI.ConfigGenerator;
using VeltaBex.Config.CallRecording;
using VeltaBex.Config.SIP;
using System.Collections.Generic;

namespace MelleTra.GUI.CallRecording
{
    [Html(IncludeJavascript = "/DllResources/MelleTra/GUI/Scripts/callrecordingConfigHelper.js",
                Title = "Edit call recording rule: {ProfileName}")]
    internal class VMCallRecording : IConfigModel
    {
        /// <summary>
        /// The lists and the dictionary start empty rather than null, so the form can enumerate
        /// them for a new rule with nothing selected.
        /// </summary>
        public VMCallRecording()
        {
            SpecificExtensionSelects = new List<string>();
            SpecificOutsideLineSelects = new List<string>();
            EncryptionKeys = new Dictionary<string, string>();

            // A new rule's calendar starts with these prompt texts and no recording periods.
            WeekCalendarModel = new WeekCalendarModel()
            {
                NewEventTitle = "New recording period",
                Description = "Specify the period when calls should be recorded."
            };
        }

        //Settings
        [Group("Settings",
            "You can enable or disable a rule, " +
            "set the name of the recording profile, set the folder of the recordings, or set the recording format. ")]
        [Display(Name = "Active recording rule")]
        public bool Enabled { get; set; }

        /// <summary>
        /// The identifier is rendered as a hidden field, so it survives the round trip through the
        /// form without being editable.
        /// </summary>
        [DataType("Hidden")]
        public string ID { get; set; }

        /// <summary>
        /// Both the profile name and the recording path are marked Required, so the form rejects a
        /// rule with either one left empty.
        /// </summary>
        [Display(Name = "Profile name")]
        [Required]
        public string ProfileName { get; set; }

        [Display(Name = "Recording path")]
        [Required]
        public string RecordingPath { get; set; }

        [Display(Name = "Recording format")]
        [DataType("ComboBox")]
        public RecordingFormat RecordingFormat { get; set; }

        [Display(Name = "Record video")]
        public bool RecordVideo { get; set; }

        /// <summary>
        /// Accepted values run from 0 to 3650, where 3650 days is ten years of 365 days. As the
        /// description says, 0 keeps recordings with no deletion.
        /// </summary>
        [Display(Name= "Delete recordings after", Description = "In days (0 means never)")]
        [Range(0,3650)]
        public int DeletAfterDay { get; set; }

        /// <summary>
        /// The enum values are shown as radio buttons, so exactly one recording condition is
        /// chosen.
        /// </summary>
        [Group("Recording condition", "You can select what kind of calls the rule should record.")]
        [DataType("RadioList")]
        public RecordingModeType RecordingMode { get; set; }
        [ScaffoldColumn(true)]
        public List<string> SpecificExtensionSelects { get; set; }
        [ScaffoldColumn(true)]
        public string SpecificExtensionSelect { get; set; }
        [ScaffoldColumn(true)]
        public List<string> SpecificOutsideLineSelects { get; set; }
        [ScaffoldColumn(true)]
        public string SpecificOutsideLineSelect { get; set; }

        [Display(Name = "Use encryption")]
        [Group("Security", "These options allow you to encrypt the recordings using the public key of the keypair configured under 'Encryption keys'.")]
        public bool UseEncryption { get; set; }
        [ScaffoldColumn(true)]
        public string EncryptionKey { get; set; }
        /// <summary>
        /// The dictionary is rendered as a ComboBox, so its entries make up the selectable options.
        /// </summary>
        [Display(Name = "Encryption key", Description = "The public key of the specified encryption key pair will be used to encrypt the recordings. These keys can be found at the 'Encryption keys' sub-menu under the 'Security' menu.")]
        [DataType("ComboBox")]
        public Dictionary<string, string> EncryptionKeys { get; set; }

        /// <summary>
        /// The empty Name suppresses the field label, ShortName supplies the link text, and Prompt
        /// holds the relative address the link opens.
        /// </summary>
        [Display(Name = "", ShortName = "Create new encryption key", Prompt = "/SecurityBar/Index?subMenu=Keys")]
        [DataType("Link")]
        public string EncryptionLink { get; set; }

        //Advanced
        [Page("Advanced")]
        [Group("Notification", "You can set how the system notifies the parties when the call starts. ")]
        [DataType("RadioList")]
        public NotificationModeType NotificationMode { get; set; }
        /// <summary>
        /// The pattern requires the name to end in ".mp3" or ".wav" and is case-sensitive. So
        /// "notice.wav" passes, while "notice.WAV" and "notice.ogg" are rejected with the given
        /// message.
        /// </summary>
        [RegularExpression(@"^.*\.(mp3|wav)$", ErrorMessage = "Accepted file types: .mp3, .wav")]
        [ScaffoldColumn(true)]
        [DataType("Upload")]
        public string NotificationSoundFile { get; set; }
        /// <summary>
        /// This group is drawn by a custom Razor view instead of the generated markup.
        /// </summary>
        [Group("Forward recorded calls to e-mail addresses")]
        [Html(CustomView = "~/GUI/Views/CallRecordingForwardRecordsCustomView.cshtml")]
        public bool SendRecordingsToEmailAddresses { get; set; }
        [ScaffoldColumn(false)]
        [RegularExpression(@"^[a-zA-Z0-9._%+-]+@[a-zA-Z0-9.-]+\.[a-zA-Z]{2,4}$", ErrorMessage = "This e-mail address is not valid.")]
        public string EmailAddresses { get; set; }
        [ScaffoldColumn(false)]
        public bool UploadRecordingsToFTPServer { get; set; }
        [ScaffoldColumn(false)]
        public string FTPServer { get; set; }
        [ScaffoldColumn(false)]
        public bool UseFTPAuthentication { get; set; }
        [ScaffoldColumn(false)]
        public string FTPUsername { get; set; }
        [ScaffoldColumn(false)]
        public string FTPPassword { get; set; }
        [ScaffoldColumn(false)]
        public bool UploadRecordingsToWebserver { get; set; }
        [ScaffoldColumn(false)]
        public string WebserverAddress { get; set; }
        [ScaffoldColumn(false)]
        public bool UseWebserverAuthentication { get; set; }
        [ScaffoldColumn(false)]
        public string WebserverUsername { get; set; }
        [ScaffoldColumn(false)]
        public string WebserverPassword { get; set; }

        //WeekCalendarModel
        [Page("Period")]
        [Group("Recording periods")]
        [DataType("WeekCalendar")]
        public WeekCalendarModel WeekCalendarModel { get; set; }

        [ScaffoldColumn(false)]
        public string CallerID { get; set; }
        [ScaffoldColumn(false)]
        public string DialedNumber { get; set; }
        [ScaffoldColumn(false)]
        public string TTSNotificationText { get; set; }

        /// <summary>
        /// The range bounds are kept as strings, and NextRuleNumber as an integer. None of the
        /// three is scaffolded.
        /// </summary>
        [ScaffoldColumn(false)]
        public string MinRange { get; set; }
        [ScaffoldColumn(false)]
        public string MaxRange { get; set; }
        [ScaffoldColumn(false)]
        public int NextRuleNumber { get; set; }

        [ScaffoldColumn(true)]
        public ConfigHeader Header { get; set; }
    }
}
