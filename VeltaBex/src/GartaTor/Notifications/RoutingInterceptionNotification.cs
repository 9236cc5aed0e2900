using System;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;

namespace VeltaBex.GartaTor.Notifications
{
    /// <summary>
    /// This notification is sent when a call routing decision has to be made on incoming calls.
    /// GARTATOR reponse sent to this request can specify a destination, otherwise the dialplan will 
    /// be used to route the call. The target URL is set in the HTTP API configuration.
    /// </summary>
    [NotificationDescription("RoutingInterception", "Sent when a call routing decision has to be made on incoming calls. GARTATOR reponse sent to this request can specify a destination, otherwise the dialplan will be used to route the call. The target URL is set in the HTTP API configuration.", CommandCategory.Routing)]
    public class RoutingInterceptionNotification : HttpNotification
    {
        /// <summary>
        /// Type name of this notification.
        /// </summary>
        public const string NotificationType = "RoutingInterception";

        /// <summary>
        /// Creates an instance of the RoutingInterceptionNotification class.
        /// </summary>
        /// <param name="routeInfo">The routing information of the call.</param>
        public RoutingInterceptionNotification(RouteInfo routeInfo)
        {
            this.NotificationName = NotificationType;

            // routeInfo, its DialInfo, SourceExtension and SourceInitialDialInfo must all be
            // non-null; only PrevDialedDestination is checked.
            this.CallerID = routeInfo.DialInfo.CallerID;
            this.CallerExtension = routeInfo.SourceExtension.ExtensionID;
            // This is the original dial, not the current one, so it stays the same across reroutes
            // while LastDialedNumber changes.
            this.OriginalDialedNumber = routeInfo.SourceInitialDialInfo.Dialed;
            this.LastDialedNumber = routeInfo.DialInfo.Dialed;
            // This is null on the first routing attempt, when no destination has been tried yet.
            this.LastCalledExtension = routeInfo.PrevDialedDestination != null ? routeInfo.PrevDialedDestination.ExtensionID : null;
            // The state is sent as its enum name, for example "Calling".
            this.LastCallState = routeInfo.State.ToString();
        }

        /// <summary>
        /// Gets or sets the caller ID of the caller.
        /// </summary>
        [HttpParam("Displayed ID of the extension who made the call", "100", false, false)]
        public String CallerID { get; set; }

        /// <summary>
        /// Gets or sets the dialed number which the caller originally called.
        /// </summary>
        [HttpParam("The dialed number which the caller originally called.", "200", false, false)]
        public String OriginalDialedNumber { get; set; }

        /// <summary>
        /// Gets or sets the dialed number of last call.
        /// </summary>
        [HttpParam("The dialed number of the last call.", "200", false, false)]
        public String LastDialedNumber { get; set; }

        /// <summary>
        /// Gets or sets the last extension which had been called before the call could not be got in a call.
        /// </summary>
        [HttpParam("Extension which called and before the call did not estableshed.", "300", false, false)]
        public String LastCalledExtension { get; set; }
        
        /// <summary>
        /// Gets or sets the last known state of the call.
        /// </summary>
        [HttpParam("The last known state of the call when a routing decision need to be made. Call state can be Calling, NoAnswer, Busy, NotFound or Error", "Calling", false, false)]
        public string LastCallState { get; set; }

        /// <summary>
        /// Gets or sets name of the caller extension.
        /// </summary>
        [HttpParam("Name of the extension who made the call", "100", false, false)]
        public String CallerExtension { get; set; }
    }
}
