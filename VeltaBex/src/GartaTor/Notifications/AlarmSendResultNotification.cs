using System;
using Ozeki.VoIP;

namespace VeltaBex.GartaTor.Notifications
{
    /// <summary>
    /// This notificaion is sent after the alarm notification was successfully sent.
    /// </summary>
    [NotificationDescription("AlarmSent", "Sent after the alarm notification was successfully sent.", CommandCategory.ApiExtension)]
    public class AlarmSendResultNotification : HttpNotification
    {
        /// <summary>
        /// Type name of this notification.
        /// </summary>
        public const string NotificationType = "AlarmSent";

        /// <summary>
        /// Creates an instance of the AlarmSendResultNotification class.
        /// </summary>
        /// <param name="call">Answered call object.</param>
        /// <param name="accountNumber">Account number, which contains 4 digit.</param>
        /// <param name="eventQualifier">Event qualifier.</param>
        /// <param name="eventCode">Event code.</param>
        /// <param name="partitionNumber">Group or partition number.</param>
        /// <param name="zoneNumber">Zone number.</param>
        /// <param name="success">Set to true if, false otherwise.</param>
        /// <param name="errorReason">Error message if failed.</param>
        public AlarmSendResultNotification(ICall call, string accountNumber, string eventQualifier, string eventCode, string partitionNumber, string zoneNumber, bool success, string errorReason)
        {
            // The call must be non-null and have DialInfo; otherwise this throws
            // NullReferenceException.
            this.NotificationName = NotificationType;
            this.CallLegID = call.CallID;
            // ApiExtension takes the caller ID because the API extension initiates the call being
            // reported.
            this.ApiExtension = call.DialInfo.CallerID;
            this.Callee = call.DialInfo.Dialed;
            AccountNumber = accountNumber;
            EventQualifier = eventQualifier;
            EventCode = eventCode;
            PartitionNumber = partitionNumber;
            ZoneNumber = zoneNumber;
            // Success and ErrorReason are both marked mandatory, so ErrorReason is expected even
            // when Success is true.
            Success = success;
            ErrorReason = errorReason;
        }

        /// <summary>
        /// Gets or sets the ID of the call between the API extension and another extension.
        /// </summary>
        [HttpParam("ID of the call between the API extension and another extension.", "2412ef", false, false)]
        public string CallLegID { get; set; }

        /// <summary>
        /// Gets or sets the extension who answered the call.
        /// </summary>
        [HttpParam("Extension who answered the call.", "100", false, false)]
        public String Callee { get; set; }

        /// <summary>
        /// Gets or sets the ID of the API extension who initiated the call.
        /// </summary>
        [HttpParam("ID of the API extension who initiated the call.", "200", false, false)]
        public string ApiExtension { get; set; }

        /// <summary>
        /// Gets or sets the account number, which contains 4 digit.
        /// </summary>
        [HttpParam("Account number, which contains 4 digit.", "1234", true, false)]
        public string AccountNumber { get; set; }

        /// <summary>
        /// Gets or sets the event qualifier.
        /// </summary>
        [HttpParam("Event qualifier", "NewEvent", false, false)]
        public string EventQualifier { get; set; }

        /// <summary>
        /// Gets or sets the event code.
        /// </summary>
        [HttpParam("The event code", "401", true, false)]
        public string EventCode { get; set; }

        /// <summary>
        /// Gets or sets the group or partition number.
        /// </summary>
        [HttpParam("Group or partition number", "1", false, false)]
        public string PartitionNumber { get; set; }

        /// <summary>
        /// Gets or sets the zone number.
        /// </summary>
        [HttpParam("Zone number", "10", false, false)]
        public string ZoneNumber { get; set; }

        /// <summary>
        /// Gets or sets the true if was alarm notification sucessful.
        /// </summary>
        [HttpParam("Set to true if was alarm notification sucessful.", "true", true, false)]
        public bool Success { get; set; }

        /// <summary>
        /// Gets or sets the error message if alarm notification sending was failed.
        /// </summary>
        [HttpParam("Error message if alarm notification sending was failed.", "", true, false)]
        public string ErrorReason { get; set; }
    }
}
