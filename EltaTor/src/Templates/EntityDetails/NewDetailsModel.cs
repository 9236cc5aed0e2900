/*
 * Holds what the entity details layout renders: the layout properties, an ordered list of
 * categories, notifications and the entity id.
 */
using System;
using System.Collections.Generic;
using EltaTor.Templates.Details;
using EltaTor.Templates.Notifications;

namespace EltaTor.Templates.EntityDetails
{
    public class NewDetailsModel : INotificationModel
    {
        public DetailsLayoutProperties LayoutProperties { get; set; }

        public List<NotificationEntry> Notifications { get; set; }

        public List<DetailsCategory> Categories { get; private set; }

        public string EntityID { get; set; }

        /// <summary>
        /// Null layout properties are rejected with ArgumentException. Categories and notifications
        /// start empty and are filled by the caller.
        /// </summary>
        public NewDetailsModel(DetailsLayoutProperties layoutProperties)
        {
            if (layoutProperties == null)
            {
                throw new ArgumentException("Argument cannot be null");
            }

            LayoutProperties = layoutProperties;
            Categories = new List<DetailsCategory>();
            Notifications = new List<NotificationEntry>();
        }
    }
}
