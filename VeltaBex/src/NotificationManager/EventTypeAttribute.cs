/*
 * Declares the attribute that tags notification type members with a code, name, description and
 * urgency, plus the struct those values are copied into for lookup.
 */
using System;

namespace VeltaBex.NotificationManager
{
    class EventTypeAttribute : Attribute
    {
        public String EventCode { get; private set; }

        public String Name { get; private set; }

        public String Description { get; private set; }

        public NotificationUrgency Urgency { get; private set; }

        /// <summary>
        /// Internal, so only this assembly can apply the attribute.
        /// </summary>
        internal EventTypeAttribute(String event_code, String name, String description, NotificationUrgency urgency)
        {
            EventCode = event_code;
            Name = name;
            Description = description;
            Urgency = urgency;
        }
    }

    public struct NotificationMessageTypeData
    {
        public String EventCode;
        public String EventName;
        public String EventDescription;
        public NotificationUrgency EventUrgency;

        /// <summary>
        /// String conversion yields the description.
        /// </summary>
        public override string ToString()
        {
            return EventDescription;
        }
    }
}
