using GarmeNia.Settings;
using VeltaBex.NotificationManager;

namespace ZenvoNo.GUI.SystemNotifications
{
    interface ISystemNotificationsConfigStore : IBaseCollectionConfigStore<SystemNotificationsConfig>
    {
    }

    interface IPreviousNotificationsConfigStore : IBaseCollectionConfigStore<PreviousNotificationMessage>
    {
    }
}
