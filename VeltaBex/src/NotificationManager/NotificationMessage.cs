/*
 * Event data for one notification: the time it occurred, its type and source, and the code, name,
 * description and urgency looked up for that type.
 */
using System;

namespace VeltaBex.NotificationManager
{
    public class NotificationMessage : EventArgs
    {
        public NotificationMessageTypeData NotificationMessageTypeData;

        public DateTime EventOccured { get; private set; }

        public NotificationMessageType MessageType { get; private set; }

        public string SourceName { get; private set; }

        public string DetailedInformation { get; private set; }

        /// <summary>
        /// Source name is null with this form.
        /// </summary>
        public NotificationMessage(NotificationMessageType type) : this(type, null, String.Empty) { }

        public NotificationMessage(NotificationMessageType type, string source_name) : this(type, source_name, String.Empty) { }

        public NotificationMessage(NotificationMessageType type, string source_name, string additional_description)
        {
            EventOccured = DateTime.Now;
            MessageType = type;
            SourceName = source_name;
            // The first use of the dictionary runs the container's static constructor. A type
            // missing from it leaves the struct at its default, with every string null.
            NotificationMessageTypeDataContainer.NotificationTypeDictionary.TryGetValue(type, out NotificationMessageTypeData);
            // The description is followed directly by the extra text, with no separator; a null
            // description counts as empty.
            DetailedInformation = NotificationMessageTypeData.EventDescription + additional_description;
        }

        public override string ToString()
        {
            // Example: name "X", source "ext1" and details "Y" give "X (ext1: Y)".
            return String.Format("{0} ({1}: {2})", NotificationMessageTypeData.EventName, SourceName, DetailedInformation);
        }
    }
}
