using System;
using Ozeki.VoIP;
namespace VeltaBex.GartaTor.Notifications
{
    /// <summary>
    /// This notification is sent when a recording is finished regardless of success
    /// of the recording.
    /// </summary>
    [NotificationDescription("RecordCompleted", "Sent when a recording is finished regardless of success of the recording.", CommandCategory.ApiExtension)]
    public class RecordCompletedNotification : HttpNotification
    {
        /// <summary>
        /// Type name of this notification.
        /// </summary>
        public const string NotificationType = "RecordCompleted";

        /// <summary>
        /// Creates an instance of the RecordCompletedNotification class.
        /// </summary>
        /// <param name="success">True of recording was successfull</param>
        /// <param name="url">URL to the recorded file</param>
        /// <param name="duration">Duration of the recording</param>
        /// <param name="caller">The caller party ID</param>
        /// <param name="callee">The callee party ID</param>

        public RecordCompletedNotification(bool success, string url, int duration, string caller, string callee)
        {
            // This has no call ID, unlike CallRecordCompletedNotification, which shares the
            // RecordCompleted name.
            this.NotificationName = NotificationType;
            this.Success = success;
            this.RecordURL = url;
            // Duration is in seconds; it is 0 or less when recording failed.
            this.Duration = duration;
            this.Caller = caller;
            this.Callee = callee;
        }

        #region Properties

        /// <summary>
        /// Gets or sets true if recording was successfull.
        /// </summary>
        [HttpParam("Set true if recording was successful. It is false if the call party voice cannot be detected or hung up before anything could be recorded.", "true", false, false)]
        public Boolean Success { get; set; }

        /// <summary>
        /// Gets or sets the duration of the recorded file.
        /// </summary>
        [HttpParam("If recording was success, record duration is larger than 0, expressed in seconds.", "15", false, false)]
        public int Duration { get; set; }

        /// <summary>
        /// Gets or sets the URL of the recorded file if the recording was successfull.
        /// </summary>
        [HttpParam("URL of the recorded file. It is empty if recording was not successfull", "http://pbx.example:7780/HttpRecordings/21d75202569941b5a9576babd030e55f.mp3", false, false)]
        public string RecordURL { get; set; }

        /// <summary>
        /// Gets or sets the caller extension party ID of the recorded conversation.
        /// </summary>
        [HttpParam("Caller extension party of the recorded conversation.", "100", false, false)]
        public String Caller { get; set; }

        /// <summary>
        /// Gets or sets the callee extension party ID of the recorded conversation.
        /// </summary>
        [HttpParam("Caller extension party of the recorded conversation.", "200", false, false)]
        public String Callee { get; set; }
        #endregion
    }
}
