using System;

namespace VeltaBex.GartaTor
{
    /// <summary>
    /// An attribute used to describe an GartaTor notification.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class NotificationDescription : Attribute
    {
        /// <summary>
        /// Creates an instance of the NotificationDescription class with default parameters.
        /// </summary>
        /// <param name="name">Gets or sets the name of the notifcation. This will be the value of the NotifcationType parameter.</param>
        /// <param name="description">Gets or sets a description of the notification.</param>
        /// <param name="category">Gets or sets the category of the notification.</param>
        public NotificationDescription(string name, string description, CommandCategory category)
        {
            // Name becomes the NotificationType value sent in the notification, so it should match
            // the class's NotificationType constant.
            Name = name;
            Description = description;
            Category = category;
        }

        /// <summary>
        /// Gets or sets the name of the notifcation. This will be the value of the NotifcationType parameter.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets a description of the notification.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the category of the notification.
        /// </summary>
        public CommandCategory Category { get; set; }
    }
}
