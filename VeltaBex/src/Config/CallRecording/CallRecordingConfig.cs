using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using VeltaBex.GUI.ConfigGenerator;
using GarmeNia.Settings.Attributes;
using EltaTor.ConfigGenerator.Attributes;

namespace VeltaBex.Config.CallRecording
{
    /// <summary>
    /// Stores the configurations of the CallRecorder plugin.
    /// </summary>
    [DataContract]
    [ConfigClass]
    public class CallRecordingConfig : EventArgs, IBaseExtensionConfig //I18NOK:EVENT
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CallRecordingConfig"/> class.
        /// </summary>
        public CallRecordingConfig()
        {
            // Each new profile gets a generated unique ID and starts enabled. No notification is
            // played until NotificationMode is changed.
            ID = GarmeNia.Util.UniqueIdGenerator.GenerateId();
            Enabled = true;
            // Kept as the spoken text for when a TTS notification mode is chosen; with mode None
            // it is never played.
            TTSNotificationText = "Please note your call will be recorded";
            NotificationMode = NotificationModeType.None;
            // Starts empty rather than null, so callers can add periods straight away.
            CallRecordingPeriods = new List<CallRecordingPeriod>();
        }

        /// <summary>
        /// Unique id of the configuration
        /// </summary>
        [DataMember]
        public string ID { get; set; }

        /// <summary>
        /// The call recording intervals
        /// </summary>
        [DataMember]
        public List<CallRecordingPeriod> CallRecordingPeriods { get; set; }

        /// <summary>
        /// Gets or sets the name of the profile.
        /// </summary>
        /// <value>
        /// The name of the profile.
        /// </value>
        [DataMember]
        public string ProfileName { get; set; }

        //RecordingSettings

        /// <summary>
        /// Gets or sets the enabled.
        /// </summary>
        /// <value>
        /// The enabled.
        /// </value>
        [DataMember]
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the recording mode.
        /// </summary>
        /// <value>
        /// The recording mode.
        /// </value>
        [DataMember]
        [Required]
        public RecordingModeType RecordingMode { get; set; }

        /// <summary>
        /// Gets or sets the recording format.
        /// </summary>
        /// <value>
        /// The recording format.
        /// </value>
        [DataMember]
        [Required]
        public RecordingFormat RecordingFormat { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [record video].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [record video]; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool RecordVideo { get; set; }

        /// <summary>
        /// Gets or sets the recording path.
        /// </summary>
        /// <value>
        /// The recording path.
        /// </value>
        [DataMember]
        [Required]
        public string RecordingPath { get; set; }

        //CallFilterSettings

        /// <summary>
        /// Sets or gets the ownerextension
        /// </summary>
        [DataMember]
        public string SpecificExtensionID { get; set; }

        /// <summary>
        /// Gets or sets the specific outgoing line.
        /// </summary>
        /// <value>
        /// The specific outgoing line.
        /// </value>
        [DataMember]
        public string SpecificOutsideLineID { get; set; }

        /// <summary>
        /// Gets or sets the caller ID.
        /// </summary>
        /// <value>
        /// The caller ID.
        /// </value>
        [DataMember]
        public string CallerID { get; set; }

        /// <summary>
        /// Gets or sets the number dialed.
        /// </summary>
        /// <value>
        /// The number dialed.
        /// </value>
        [DataMember]
        public string DialedNumber { get; set; }

        /// <summary>
        /// Gets or sets the range min.
        /// </summary>
        /// <value>
        /// The range min.
        /// </value>
        [DataMember]
        public string RangeMin { get; set; }

        /// <summary>
        /// Gets or sets the range max.
        /// </summary>
        /// <value>
        /// The range max.
        /// </value>
        [DataMember]
        public string RangeMax { get; set; }

        //StorageEncryptionSetting

        /// <summary>
        /// Gets or sets a value indicating whether [delete recordings].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [delete recordings]; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool DeleteRecordings { get; set; }

        /// <summary>
        /// Gets or sets the delete after.
        /// </summary>
        /// <value>
        /// The delete after.
        /// </value>
        [DataMember]
        public TimeSpan DeleteAfter { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [use encryption].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [use encryption]; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool UseEncryption { get; set; }

        /// <summary>
        /// Gets or sets the encryption key.
        /// </summary>
        /// <value>
        /// The encryption key.
        /// </value>
        [DataMember]
        public string EncryptionKey { get; set; }

        //NotificationSetting

        /// <summary>
        /// Gets or sets the notification mode.
        /// </summary>
        /// <value>
        /// The notification mode.
        /// </value>
        [DataMember]
        [Required]
        public NotificationModeType NotificationMode { get; set; }

        /// <summary>
        /// Gets or sets the TTS notification text.
        /// </summary>
        /// <value>
        /// The TTS notification text.
        /// </value>
        [DataMember]
        public string TTSNotificationText { get; set; }

        /// <summary>
        /// Gets or sets the notification sound file.
        /// </summary>
        /// <value>
        /// The notification sound file.
        /// </value>
        [DataMember]
        public string NotificationSoundFile { get; set; }

        


        /// <summary>
        /// Gets or sets the Description.
        /// </summary>
        /// <value>
        /// The Description.
        /// </value>
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [send recordings to email addresses].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [send recordings to email addresses]; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool SendRecordingsToEmailAddresses { get; set; }

        /// <summary>
        /// Gets or sets the email addresses.
        /// </summary>
        /// <value>
        /// The email addresses.
        /// </value>
        [DataMember]
        public string EmailAddresses { get; set; }


        /// <summary>
        /// Gets or sets a value indicating whether [upload recordings to FTP server].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [upload recordings to FTP server]; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool UploadRecordingsToFTPServer { get; set; }

        /// <summary>
        /// Gets or sets the FTP server.
        /// </summary>
        /// <value>
        /// The FTP server.
        /// </value>
        [DataMember]
        public string FTPServer { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [use FTP authentication].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [use FTP authentication]; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool UseFTPAuthentication { get; set; }

        /// <summary>
        /// Gets or sets the FTP username.
        /// </summary>
        /// <value>
        /// The FTP username.
        /// </value>
        [DataMember]
        public string FTPUsername { get; set; }

        /// <summary>
        /// Gets or sets the FTP password.
        /// </summary>
        /// <value>
        /// The FTP password.
        /// </value>
        [DataMember]
        public string FTPPassword { get; set; }
        

        /// <summary>
        /// Gets or sets a value indicating whether [upload recordings to webserver].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [upload recordings to webserver]; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool UploadRecordingsToWebserver { get; set; }

        /// <summary>
        /// Gets or sets the webserver address.
        /// </summary>
        /// <value>
        /// The webserver address.
        /// </value>
        [DataMember]
        public string WebserverAddress { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [use webserver authentication].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [use webserver authentication]; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool UseWebserverAuthentication { get; set; }

        /// <summary>
        /// Gets or sets the webserver username.
        /// </summary>
        /// <value>
        /// The webserver username.
        /// </value>
        [DataMember]
        public string WebserverUsername { get; set; }

        /// <summary>
        /// Gets or sets the webserver password.
        /// </summary>
        /// <value>
        /// The webserver password.
        /// </value>
        [DataMember]
        public string WebserverPassword { get; set; }

        /// <summary>
        /// Gets the visual identifier of this instance
        /// </summary>
        /// <returns>Ex.: Emereny TTS recordings (11)</returns>
        public override string ToString()
        {
            // Shows the profile name with its ID, e.g. "Sales (11)"; a null ProfileName leaves
            // only " (11)".
            return string.Format("{0} ({1})", ProfileName, ID);
        }

    }
    
    /// <summary>
    /// A period of calls to record
    /// </summary>
    [DataContract]
    [ConfigClass]
    public class CallRecordingPeriod : EltaTor.ConfigGenerator.TimePeriod
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CallRecordingPeriod"/> class.
        /// </summary>
        public CallRecordingPeriod() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="CallRecordingPeriod"/> class by a string.
        /// </summary>
        /// <param name="json_string">A json string from which to create from</param>
        public CallRecordingPeriod(string json_string) : base(json_string) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="CallRecordingPeriod" /> class.
        /// </summary>
        /// <param name="id">The unique identifier of the period instance</param>
        /// <param name="start">The start of the interval.</param>
        /// <param name="end">The end of the interval.</param>
        /// <param name="title">The title of the call period for admin.</param>
        public CallRecordingPeriod(string id, DateTime start, DateTime end, string title)
            : base(id, start, end, title)
        {

        }
    }
}
