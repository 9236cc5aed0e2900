using System;
using Ozeki.VoIP;

namespace VeltaBex.GartaTor.Notifications
{
    /// <summary>
    /// This notification is sent when an extension calls an API extension.
    /// The target URL is set in the HTTP API configuration.
    /// </summary>
    [NotificationDescription("IncomingCall", "Sent when an extension calls an API extension. The target URL is set in the HTTP API configuration.", CommandCategory.ApiExtension)]
    public class IncomingCallNotification : HttpNotification
    {
        /// <summary>
        /// Name of the notification.
        /// </summary>
        public const string NotificationType = "IncomingCall";

        /// <summary>
        /// Creates an instance of the IncomingCallNotification class.
        /// </summary>
        /// <param name="callLegId">ID of the ringing call between the API extension and another extension.</param>
        /// <param name="caller">The exteions who called the API extension.</param>
        /// <param name="callee">The API extension who has been called.</param>
        public IncomingCallNotification(String callLegId, String caller, String callee)
        {
            // The callee is stored as ApiExtension, because the called party is always the API
            // extension here.
            this.NotificationName = NotificationType;
            this.CallLegID = callLegId;
            this.Caller = caller;
            this.ApiExtension = callee;
        }

        /// <summary>
        /// Gets or sets the ID of the ringing call between the API extension and another extension.
        /// </summary>
        [HttpParam("ID of the ringing call between the API extension and another extension.", "2412ef", false, false)]
        public string CallLegID { get; set; }

        /// <summary>
        /// Gets or sets the extension who called the API extension.
        /// </summary>
        [HttpParam("Extension who called the API extension.", "100", false, false)]
        public String Caller { get; set; }

        /// <summary>
        /// Gets or sets the ID of the API extension who has been called.
        /// </summary>
        [HttpParam("ID of the API extension who has been called.", "200", false, false)]
        public string ApiExtension { get; set; }
    }
}
