using Ozeki.VoIP.PBX.Session;
using System;
using System.Linq;

namespace VeltaBex.GartaTor.Notifications
{
    /// <summary>
    /// This notification is sent when a call in the system created, finished or changes state.
    /// </summary>
    [NotificationDescription("CallChanged", "Sent when a call in the system created, finished or changes state.", CommandCategory.ThirdPartyCallControl)]
    public class SessionChangedNotification : HttpNotification
    {
        /// <summary>
        /// Type name of this notification.
        /// </summary>
        public const string NotificationType = "CallChanged";

        /// <summary>
        /// Creates an instance of the SessionChangedNotification class.
        /// </summary>
        /// <param name="session">The session of the changed call.</param>
        /// <param name="state">The current state of the call.</param>
        public SessionChangedNotification(ISession session, string state)
        {
            // session, both CallerInfo and CalleeInfo, and their Owner values must be non-null.
            this.NotificationName = NotificationType;
            this.CallId = session.SessionID;
            this.Caller = session.CallerInfo.Owner.ExtensionID;
            // CallerId is the displayed ID from the dial info, which may differ from the caller's
            // extension ID in Caller.
            this.CallerId = session.CallerInfo.DialInfo.CallerID;
            this.Callee = session.CalleeInfo.Owner.ExtensionID;
            this.CallState = state;
        }

        #region Properties
        /// <summary>
        /// Gets or sets call state
        /// </summary>
        [HttpParam("Current state of the call. Call state can be Ringing, Hold, Transferred, InCall, Busy, Cancelled, Error or Completed.", "InCall", false, false)]
        public string CallState { get; set; }

        /// <summary>
        /// Gets or sets the call ID of the session.
        /// </summary>
        [HttpParam("Call ID of the call.", "535ab3", false, false)]
        public string CallId { get; set; }

        /// <summary>
        /// Gets the caller extension ID.
        /// </summary>
        [HttpParam("Extension where the call originates from.", "200", false, false)]
        public String Caller { get; set; }

        /// <summary>
        /// Gets the caller ID.
        /// </summary>
        [HttpParam("Caller who initiated the call.", "200", false, false)]
        public String CallerId { get; set; }

        /// <summary>
        /// Gets or sets the callee ID
        /// </summary>
        [HttpParam("The called extension in this call.", "300", false, false)]
        public String Callee { get; set; }
        #endregion

    }
}
