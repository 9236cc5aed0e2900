/*
 * Event data pairing a source name with an earlier NotificationMessage.
 */
using System;

namespace VeltaBex.NotificationManager
{
    public class PreviousNotificationMessage : EventArgs
    {
        public NotificationMessage NotificationMessage { get; private set; }

        public string SourceName { get; private set; }

        /// <summary>
        /// Private, so outside code must supply both values.
        /// </summary>
        private PreviousNotificationMessage(){}

        public PreviousNotificationMessage(string sourceName, NotificationMessage message)
        {
            SourceName = sourceName;
            this.NotificationMessage = message;
        }
    }
}
