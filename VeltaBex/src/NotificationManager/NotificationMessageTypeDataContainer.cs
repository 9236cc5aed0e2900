/*
 * Builds, once per process, a lookup from each NotificationMessageType member to the code, name,
 * description and urgency declared in its EventTypeAttribute.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace VeltaBex.NotificationManager
{
    public class NotificationMessageTypeDataContainer
    {
        /// <summary>
        /// Public static field, so any code can replace or modify the shared dictionary.
        /// </summary>
        public static Dictionary<NotificationMessageType, NotificationMessageTypeData> NotificationTypeDictionary;

        static NotificationMessageTypeDataContainer()
        {
            // Each enum member must carry EventTypeAttribute, because a missing one leaves data
            // null and the static constructor throws, making the type unusable. Two members with
            // the same numeric value would also make Add throw on the duplicate key.
            var eventTypes = (NotificationMessageType[])Enum.GetValues(typeof(NotificationMessageType));
            NotificationTypeDictionary = new Dictionary<NotificationMessageType, NotificationMessageTypeData>();
            for (int i = 0; i < eventTypes.Length; i++)
            {
                FieldInfo fieldInfo = typeof(NotificationMessageType).GetField(Enum.GetName(typeof(NotificationMessageType), eventTypes[i]));
                var data = (EventTypeAttribute)Attribute.GetCustomAttribute(fieldInfo, typeof(EventTypeAttribute));

                var notificationData = new NotificationMessageTypeData
                {
                    EventCode = data.EventCode,
                    EventName = data.Name,
                    EventDescription = data.Description,
                    EventUrgency = data.Urgency
                };
                NotificationTypeDictionary.Add(eventTypes[i], notificationData);
            }
        }
    }
}
