/*
 * Serves blacklist entries to the GUI over WCF, backed by the blacklist config store through the
 * generic entity-config base class. GetItems supplies the entries in profile-name order, the
 * interface's GetPage hands paging to the base class, and the IP lookup passes straight to the
 * store.
 */
using EltaTor.Templates.Grid;
using ZenvoNo.GUI.Security.BlacklistEntry;
using ZenvoNo.GUI.Security.Interfaces;
using VeltaBex;
using VeltaBex.GUI.Abstract;
using GarmeNia.WCF;
using System.Collections.Generic;
using System.Linq;

namespace ZenvoNo.GUI.Security.Blacklist
{
    [WCFService(typeof(BlacklistGUIService), typeof(IBlacklistGUIService))]
    class BlacklistGUIService : EntityConfigGUIService<BlacklistEntryConfig, IBlacklistConfigStore>, IBlacklistGUIService
    {
        protected override IEnumerable<BlacklistEntryConfig> GetItems(GridFilterProperties properties)
        {
            List<BlacklistEntryConfig> blacklistEntriesColelction = GetAllConfig();
            // The sort key is always ProfileName; only OrderDirection is read from the filter, and
            // any value other than Ascending sorts descending.
            var items = properties.OrderDirection == OrderDirection.Ascending ?
                   (blacklistEntriesColelction.OrderBy(item => item.ProfileName)) :
                   (blacklistEntriesColelction.OrderByDescending(item => item.ProfileName));
            return items;
        }

        public BlacklistEntryConfig GetEntryWithIPAddress(string ipAddress)
        {
            return ConfigStore.GetEntryWithIPAddress(ipAddress);
        }

        /// <summary>
        /// Explicit interface implementation that exposes the base class's paging through
        /// IBlacklistGUIService.
        /// </summary>
        PageResult<BlacklistEntryConfig> IBlacklistGUIService.GetPage(GridFilterProperties searchSettings)
        {
            return base.GetPage(searchSettings);
        }

        public override string GetDisplayName()
        {
            return "Blacklist entry";
        }
    }
}
