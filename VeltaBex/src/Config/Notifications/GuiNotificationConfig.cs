using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using GarmeNia.Settings.Attributes;
using EltaTor.Templates.Notifications;

namespace VeltaBex.Config.Notifications
{
    /// <summary>
    /// Config for storing gui notifications
    /// </summary>
    [DataContract]
    [ConfigClass]
    public class GuiNotificationConfig : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GuiNotificationConfig"/> class.
        /// </summary>
        public GuiNotificationConfig()
        {
            // Starts empty, so a new owner sees every notification until one is hidden.
            HiddenNotifications = new List<NotificationIds>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GuiNotificationConfig"/> class.
        /// </summary>
        /// <param name="ownerid">The ownerid. <see cref="UserConfig.ID"/></param>
        public GuiNotificationConfig(string ownerid)
            : this()
        {
            // Notifications are kept per owner; this ID is the owner's user ID.
            OwnerExtension = ownerid;
            
        }

        /// <summary>
        /// The id of the owner
        /// </summary>
        [DataMember]
        public string OwnerExtension { get; set; }

        /// <summary>
        /// The hidden notifications
        /// </summary>
        [DataMember]
        public List<NotificationIds> HiddenNotifications { get; set; }

    }
}
