using EltaTor;
using EltaTor.Templates.Grid;
using VeltaBex.NotificationManager;

namespace ZenvoNo.GUI.SystemNotifications
{
    /// <summary>
    /// One row of the notification rule grid.
    /// </summary>
    class SystemNotificationEntry : IGridControlItem
    {
        public SystemNotificationEntry(SystemNotificationsConfig config, ActionLink configLink)
        {
            ID = config.ID;
            ProfileName = config.ProfileName;
            IsActive = config.Active ? "Yes" : "No";
            NotificationType = config.NotificationType.ToString();
            ConfigLink = configLink;
        }

        public string ID { get; private set; }

        public string ProfileName { get; private set; }

        public string IsActive { get; private set; }

        public string NotificationType { get; private set; }

        public ActionLink ConfigLink { get; private set; }
    }
}
