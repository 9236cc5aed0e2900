using System;

namespace VeltaBex.GartaTor.Notifications
{
    /// <summary>
    /// This Notification is sent after the call created after the blind transfer has ended.
    /// </summary>
    [NotificationDescription("CallFinished", "Sent after the call created after the blind transfer has ended.", CommandCategory.ApiExtension)]
    public class CallFinishedNotification : HttpNotification
    {
        /// <summary>
        /// Name of the notification.
        /// </summary>
        public const string NotificationType = "CallFinished";
        /// <summary>
        /// Gets or sets the call ID of the finished call.
        /// </summary>
        [HttpParam("ID of the finished call", "2412ef", false, false)]
        public string CallId { get; set; }
        /// <summary>
        /// Gets or sets the caller ID who initated the call.
        /// </summary>
        [HttpParam("ID of the caller", "100", false, false)]
        public String CallerId { get; set; }
        /// <summary>
        /// Gets or sets the callee ID who has recieved the call.
        /// </summary>
        [HttpParam("ID of the callee", "101", false, false)]
        public String CalleeId { get; set; }
        /// <summary>
        /// Gets or sets the duration of the call in string format.
        /// </summary>
        [HttpParam("The talk duration of the call", "00:15", false, false)]
        public String Duration { get; set; }

        /// <summary>
        /// Creates an instance of the CallFinishedNotification class.
        /// </summary>
        /// <param name="callId">Call ID of the call which has been finished.</param>
        /// <param name="callerId">ID of the caller.</param>
        /// <param name="calleeId">D of the callee.</param>
        /// <param name="duration">The talk time duration of the call.</param>
        public CallFinishedNotification(string callId, string callerId, string calleeId, string duration)
        {
            // NotificationName is set here, as in the other notifications.
            this.NotificationName = NotificationType;
            this.CallId = callId;
            this.CallerId = callerId;
            this.CalleeId = calleeId;
            this.Duration = duration;
        }
    }
}
