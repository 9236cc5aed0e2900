/*
 * Builds a menu tree from a flat set of items: each item is wrapped in a MenuItemBuilder and
 * grouped by ParentID, each group is attached to the builder whose ID matches, and the root-level
 * group is sorted and returned.
 */
using CyraLia.Helpers;
using EltaTor.MenuItems;
using System.Collections.Generic;

namespace CyraLia.Helper
{
    public class MenuBuilder
    {
        public static List<MenuItemBuilder> GetMenus(IEnumerable<IMenuItem> menuInfos)
        {
            var menusById = new Dictionary<string, MenuItemBuilder>();
            var menusByParentID = new Dictionary<string, List<MenuItemBuilder>>();
            MenuItemBuilder mnuBuilder;
            foreach (var menuInfo in menuInfos)
            {
                mnuBuilder = new MenuItemBuilder(menuInfo);
                menusById.Add(menuInfo.ID, mnuBuilder);
                if (!menusByParentID.ContainsKey(menuInfo.ParentID)) menusByParentID[menuInfo.ParentID] = new List<MenuItemBuilder>();
                menusByParentID[menuInfo.ParentID].Add(mnuBuilder);
            }

            // Groups keyed by an ID that no item has are never attached, so only the root group
            // survives that way.
            foreach (var kvp in menusById)
                if (menusByParentID.ContainsKey(kvp.Key))
                    foreach (var subMenu in menusByParentID[kvp.Key])
                        kvp.Value.AddMenu(subMenu);
            return MenuItemSorter.Sort(menusByParentID[MenuRoots.Root]);
        }
    }
}
