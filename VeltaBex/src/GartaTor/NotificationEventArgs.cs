using System;

namespace VeltaBex.GartaTor
{
    /// <summary>
    /// This class provides data for the GartaTorEngine.NotificationSent event.
    /// </summary>
    public class NotificationEventArgs : EventArgs
    {
        /// <summary>
        /// Creates an instance of the NotificationEventArgs class.
        /// </summary>
        /// <param name="notification">Notification object to be sent.</param>
        /// <param name="to">Determines where the notification is supposed to be sent. It can be URL or MongoDB URI.</param>
        public NotificationEventArgs(HttpNotification notification, string to)
        {
            // The To value can be a URL or a MongoDB URI; a handler can reset it, since the setter
            // is public.
            Notification = notification;
            To = to;
        }

        /// <summary>
        /// Gets the notification object to send.
        /// </summary>
        public HttpNotification Notification { get; private set; }

        /// <summary>
        /// Gets or sets the response GartaTor which is the result of sending the notification. This will be the response of the HTTP Request in case of web notifications.
        /// </summary>
        public string ResponseGartaTor { get; set; }

        /// <summary>
        /// Determines where the notification is supposed to be sent. It can be URL or MongoDB URI.
        /// </summary>
        public string To { get; set; }
    }
}
