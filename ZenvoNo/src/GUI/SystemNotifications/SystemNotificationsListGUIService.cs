/*
 * Serves the notification rule list over WCF. It reads every rule from the config store, orders
 * the rules by profile name, proposes a numbered name for a new rule, and exposes paging through
 * its interface. The display name used for these entities is "Notification".
 */
using ZenvoNo.GUI.Extensions;
using ZenvoNo.GUI.SystemNotifications;
using VeltaBex;
using VeltaBex.GUI;
using VeltaBex.GUI.Abstract;
using VeltaBex.NotificationManager;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;
using GarmeNia.WCF;
using EltaTor.Templates.Grid;
using EltaTor.Templates.Grid.Data;
using System.Collections.Generic;
using System.Linq;

namespace ZenvoNo.GUI.SystemNotifications
{
    [WCFService(typeof(SystemNotificationsListGUIService), typeof(ISystemNotificationsListGUIService))]
    internal class SystemNotificationsListGUIService : EntityConfigGUIService<SystemNotificationsConfig, ISystemNotificationsConfigStore>, ISystemNotificationsListGUIService
    {
        protected override IEnumerable<SystemNotificationsConfig> GetItems(GridFilterProperties properties)
        {
            var items = ConfigStore.GetAll();

            // Only OrderDirection is read from the filter. Any value other than Ascending sorts by
            // ProfileName in descending order.
            var result = properties.OrderDirection == OrderDirection.Ascending
                ? items.OrderBy(item => item.ProfileName)
                : items.OrderByDescending(item => item.ProfileName);

            return result;
        }

        public override SystemNotificationsConfig GetSkeleton()
        {
            var result = new SystemNotificationsConfig();
            var count = GetAllConfig();

            // The number is the stored count plus one and is not checked against existing names.
            // With three rules stored, the new rule is named "New rule #4".
            result.ProfileName = "New rule #" + (count.Count + 1);

            return result;
        }

        PageResult<SystemNotificationsConfig> ISystemNotificationsListGUIService.GetPage(GridFilterProperties gridFilterProperties)
        {
            // This explicit interface member only forwards to the base GetPage, so interface
            // callers get the inherited paging over GetItems.
            return base.GetPage(gridFilterProperties);
        }

        public override string GetDisplayName()
        {
            return "Notification";
        }
    }
}
