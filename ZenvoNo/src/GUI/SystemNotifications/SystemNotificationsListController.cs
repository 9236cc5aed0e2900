/*
 * Shows configured system notification rules in a paged, checkable grid and lets them be opened,
 * added or deleted. The controller asks its WCF service for one page at a time, wraps each rule
 * with a "Configure" link to the SystemNotifications page, and passes the total row count back for
 * paging. Deletion sends the checked IDs to the same service. A separate extension method turns a
 * TimeIntervals value into milliseconds.
 */
using VeltaBex;
using VeltaBex.NotificationManager;
using EltaTor;
using EltaTor.Templates.Grid;
using EltaTor.Templates.Grid.Data;
using System.Collections.Generic;

namespace ZenvoNo.GUI.SystemNotifications
{
    /// <summary>
    /// The controller is exported under CONTROLLER_NAME, "SystemNotificationsList".
    /// </summary>
    [ControllerExport(CONTROLLER_NAME)]
    internal class SystemNotificationsListController : GridController
    {
        public const string CONTROLLER_NAME = "SystemNotificationsList";
        private readonly ISystemNotificationsListGUIService gui_service;

        public SystemNotificationsListController()
        {
            // One service proxy is created per controller instance and shared by the page and
            // delete calls.
            gui_service = CreateWCFService<ISystemNotificationsListGUIService>();
        }

        /// <summary>
        /// The filters argument is not read, so every grid of this controller gets the same
        /// checkable, numbered, yellow layout.
        /// </summary>
        protected override GridDisplayProperties CreateDisplayProperties(GridFilterProperties filters)
        {
            return new GridDisplayProperties
            {
                CanCheckItems = true,
                ShowRowNumbers = true,
                GridColor = EltaTor.Templates.CategoryList.CategoryColor.Yellow,
                HeaderText = "System notifications",
                GridImage = "/DllResources/ZenvoNo/GUI/Content/header_notification_icon.png",
                GridImageMargin = "-1px 5px 0px 0px"
            };
        }

        protected override List<IGridControlItem> OnUpdateItems(string gridId, GridFilterProperties gridProperties, out int rowCount)
        {
            List<IGridControlItem> list = new List<IGridControlItem>();
            // The service returns only one page; the row count is the total across all pages so
            // the grid can page.
            PageResult<SystemNotificationsConfig> all = gui_service.GetPage(gridProperties);
            rowCount = all.RowCount;
            // An empty page yields an empty list while rowCount still carries the service's total.
            for (int i = 0; i < all.Items.Count; i++)
            {
                // Each row links to the same configuration page as "Add rule", but with the rule
                // ID.
                ActionLink configLink = new ActionLink("Configure", "Index", "SystemNotifications", new { id = all.Items[i].ID });
                // Each row pairs the stored rule with its own link, so the rule's ID travels as
                // the route value "id".
                list.Add(new SystemNotificationEntry(all.Items[i], configLink));
            }
            return list;
        }

        /// <summary>
        /// Rows are removed by ID only; the filter and rule flags are not passed on.
        /// </summary>
        protected override void OnDeleteItems(GridFilterProperties gridProperties, string[] ids, bool isRemoveRules)
        {
            gui_service.RemoveMultiple(ids);
        }

        /// <summary>
        /// The gridId is not used; the "Add rule" link passes no route values, so it opens the
        /// configuration page without an id.
        /// </summary>
        protected override GridPageModelData CreatePageModel(string gridId)
        {
            return new GridPageModelData
            {
                InstallURL = new ActionLink("Add rule", "Index", "SystemNotifications", null),
                AjaxNavigation = true
            };
        }

        /// <summary>
        /// Four columns are defined: three text columns and a final link column labelled
        /// "Configure".
        /// </summary>
        protected override IEnumerable<IGridColumnDefinition> CreateColumnDefinitions()
        {
            return new List<IGridColumnDefinition>
            {
                new TextGridColumn("Profile Name","ProfileName"),
                new TextGridColumn("Active","IsActive"),
                new TextGridColumn("Type","NotificationType"),
                new LinkGridColumn("Configure","ConfigLink")
            };
        }
    }

    /// <summary>
    /// Extension methods for TimeIntervals, called as interval.ToMilliseconds().
    /// </summary>
    static class TimeIntervalsHelper
    {
        /// <summary>
        /// Unknown enum values throw rather than fall back to a default interval, e.g. TenMinutes
        /// gives 600000.
        /// </summary>
        public static double ToMilliseconds(this TimeIntervals interval)
        {
            // Values come from TimeSpan conversions, e.g. OneHour gives 3600000, ThreeHours gives
            // 10800000 and OneDay gives 86400000.
            switch (interval)
            {
                case TimeIntervals.OneMinute: return System.TimeSpan.FromMinutes(1).TotalMilliseconds;
                case TimeIntervals.TenMinutes: return System.TimeSpan.FromMinutes(10).TotalMilliseconds;
                case TimeIntervals.ThirtyMinutes: return System.TimeSpan.FromMinutes(30).TotalMilliseconds;
                case TimeIntervals.OneHour: return System.TimeSpan.FromHours(1).TotalMilliseconds;
                case TimeIntervals.ThreeHours: return System.TimeSpan.FromHours(3).TotalMilliseconds;
                case TimeIntervals.TenHours: return System.TimeSpan.FromHours(10).TotalMilliseconds;
                case TimeIntervals.OneDay: return System.TimeSpan.FromDays(1).TotalMilliseconds;
                default: throw new System.ArgumentOutOfRangeException("interval");
            }
        }
    }
}
