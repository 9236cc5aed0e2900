using System.Collections.Generic;
using System.Runtime.Serialization;

namespace VeltaBex.GartaTor
{
    /// <summary>
    /// This object is containing GartaTor notification informations in a Plugin / GartaTor compatible object.
    /// </summary>
    [DataContract]
    public class NotificationInfo
    {
        /// <summary>
        /// Creates an instance of the NotificationInfo class with default values.
        /// </summary>
        /// <param name="name">Name of the notification. This will be the value of the NotificationType parameter in notifications.</param>
        /// <param name="description">Description of the notification. This should contain a description what the notification is.</param>
        /// <param name="category">Category of the notification.</param>
        /// <param name="notificationParams">List of parameters of the notification.</param>
        public NotificationInfo(string name, string description, CommandCategory category, List<HttpParamDescription> notificationParams)
        {
            // The list is stored as passed, not copied, so later changes by the caller show up in
            // this object.
            NotificationParams = notificationParams;
            Name = name;
            Description = description;
            Category = category;
        }

        /// <summary>
        /// Gets the name of the notification/NotificationType parameter.
        /// </summary>
        [DataMember]
        public string Name { get; private set; }

        /// <summary>
        /// Gets a short description of the notification.
        /// </summary>
        [DataMember]
        public string Description { get; private set; }

        /// <summary>
        /// Gets the category of notification.
        /// </summary>
        [DataMember]
        public CommandCategory Category { get; private set; }

        /// <summary>
        /// Gets the  list of parameters of the notification.
        /// </summary>
        [DataMember]
        public List<HttpParamDescription> NotificationParams { get; private set; }
    }
}
