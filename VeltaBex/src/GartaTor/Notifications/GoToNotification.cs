using Ozeki.VoIP;

namespace VeltaBex.GartaTor.Notifications
{
    /// <summary>
    /// This notification is sent when the GoTo command is called.
    /// </summary>
    [NotificationDescription("GoTo", "Sent when the GoTo command is called.", CommandCategory.ApiExtension)]
    public class GoToNotification : HttpNotification
    {
        /// <summary>
        /// Name of the notification.
        /// </summary>
        public const string NotificationType = "GoTo";

        /// <summary>
        /// Creates an instance of the GoToNotification class.
        /// </summary>
        public GoToNotification()
        {
            // Only the name is set; this notification carries no parameters of its own.
            NotificationName = NotificationType;
        }
    }
}
