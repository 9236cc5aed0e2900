/*
 * Persists previous notification messages as a collection stored under PreviousNotifications.xml.
 * GetId keys each entry by SourceName, so two messages with the same source share one id.
 */
using System.ComponentModel.Composition;
using GarmeNia.Settings;
using VeltaBex.NotificationManager;

namespace ZenvoNo.GUI.SystemNotifications
{
    [Export(typeof(IPreviousNotificationsConfigStore))]
    class PreviousNotificationsConfigStore : BaseCollectionConfigStore<PreviousNotificationMessage>, IPreviousNotificationsConfigStore
    {
        protected override string LoggerName
        {
            get { return "PreviousNotifications"; }
        }

        protected override string ConfigName
        {
            get { return "PreviousNotifications.xml"; }
        }

        protected override string GetId(PreviousNotificationMessage config)
        {
            return config.SourceName;
        }
    }
}
