using System;
using Ozeki.VoIP;

namespace VeltaBex.GartaTor.Notifications
{
    /// <summary>
    /// This notification is sent after a call command issued with an API extension, and when the 
    /// outgoing call is answered.
    /// </summary>
    [NotificationDescription("CallConnected", "Sent after a call command issued with an API extension, and when the outgoing call is answered.", CommandCategory.ApiExtension)]
    public class CallConnectedNotification : HttpNotification
    {
        /// <summary>
        /// Name of the notification.
        /// </summary>
        public const string NotificationType = "CallConnected";

        /// <summary>
        /// Creates an instance of the CallConnectedNotification class.
        /// </summary>
        /// <param name="call">The connected call.</param>
        public CallConnectedNotification(ICall call)
        {
            // The call must be non-null and have DialInfo; the caller ID is the API extension,
            // since it placed the outgoing call.
            this.NotificationName = NotificationType;
            this.CallLegID = call.CallID;
            this.ApiExtension = call.DialInfo.CallerID;
            this.Callee = call.DialInfo.Dialed;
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
    }
}
