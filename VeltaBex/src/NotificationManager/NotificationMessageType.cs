/*
 * Defines the notifiable system events, each tagged with an EventType attribute carrying a code
 * string, a title, a description and an urgency, plus the channels and urgency levels used by
 * notifications.
 */
namespace VeltaBex.NotificationManager
{
    /// <summary>
    /// Messages to notify about
    /// </summary>
    public enum NotificationMessageType
    {
        /// <summary>
        /// Codes are not consecutive (EV1001, EV1003, EV1005, EV1006, EV1009, EV1010), and every
        /// entry here uses Low urgency.
        /// </summary>
        [EventType("EV1001", "OutsideLine state has changed", "The state of the outside line has changed. ", NotificationUrgency.Low)]
        OutsideLineStateChanged,

        [EventType("EV1003", "Extension state has changed", "The state of the extension has changed. ", NotificationUrgency.Low)]
        ExtensionStateChanged,

        [EventType("EV1005", "New version is available", "New version is available. ", NotificationUrgency.Low)]
        NewVersionAvailable,

        [EventType("EV1006", "Login attempt failed", "Somebody had tried to login with wrong username/password combination. ", NotificationUrgency.Low)]
        FailedLoginAttempt,

        [EventType("EV1009", "Disk space is too low", "The hard drive free space is too low. ", NotificationUrgency.Low)]
        LowDiskSpace,

        [EventType("EV1010", "Security violation", "Sends a notification when a security violation occures. ", NotificationUrgency.Low)]
        SecurityViolation

    }

    /// <summary>
    /// Separate from VeltaBex.Message.SMS.NotificationType despite the shared name.
    /// </summary>
    public enum NotificationType
    {
        Email,
        SMS,
        Call
    }

    public enum NotificationUrgency
    {
        Low,
        Middle,
        High
    }


}
