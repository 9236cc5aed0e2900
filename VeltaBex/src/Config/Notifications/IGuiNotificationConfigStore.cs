/*
 * Stores GUI notification settings and hides or unhides a notification for an owner extension, or
 * drops all of that owner's settings.
 */
using GarmeNia.Settings;
using EltaTor.Templates.Notifications;

namespace VeltaBex.Config.Notifications
{
    public interface IGuiNotificationConfigStore : IBaseCollectionConfigStore<GuiNotificationConfig>
    {
        void AddNotificationtoHidden(string ownerExtensionId, NotificationIds notifId);
        void RemoveNotificationFromHidden(string ownerExtensionId, NotificationIds notifId);
        void RemoveOwnerNotificationSettings(string ownerExtensionId);
    }
}
