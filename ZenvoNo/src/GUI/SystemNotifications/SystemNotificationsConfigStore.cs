/*
 * Stores notification rules as a collection under the settings name "SystemNotificationSettings",
 * keyed by each rule's ID. Its logger uses its own name.
 */
using VeltaBex.NotificationManager;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;
using GarmeNia.WCF;
using EltaTor;
using System.ComponentModel.Composition;
using VeltaBex;
using System.Web.Mvc;
using VeltaBex.GUI.Abstract;

namespace ZenvoNo.GUI.SystemNotifications
{
    [Export(typeof(ISystemNotificationsConfigStore))]
    class SystemNotificationsConfigStore : BaseCollectionConfigStore<SystemNotificationsConfig>, ISystemNotificationsConfigStore
    {
        protected override string LoggerName
        {
            get { return "ZenvoNo.GUI.SystemNotification"; }
        }

        protected override string ConfigName
        {
            get
            {
                return "SystemNotificationSettings";
            }
        }

        protected override string GetId(SystemNotificationsConfig config)
        {
            // The ID is the collection key, so rules sharing an ID resolve to the same stored
            // entry.
            return config.ID;
        }

        public override bool Modify(SystemNotificationsConfig config)
        {
            // The notification manager is fetched but its return value is not used. The outcome of
            // Modify comes entirely from the base implementation.
            ServiceLocator.GetService<INotificationManager>();
            return base.Modify(config);
        }
    }
}
