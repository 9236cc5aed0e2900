/*
 * Wraps one menu item and collects its child builders, handing them back ordered by MenuItemSorter
 * on request.
 */
using EltaTor.MenuItems;
using System.Collections.Generic;

namespace CyraLia.Helpers
{
    public class MenuItemBuilder
    {
        public MenuItemBuilder(IMenuItem menuItem)
        {
            MenuItem = menuItem;
            subMenus = new List<MenuItemBuilder>();
        }

        public bool HasSub { get; private set; }
        public IMenuItem MenuItem { get; private set; }

        private List<MenuItemBuilder> subMenus;

        public void AddMenu(MenuItemBuilder subMenu)
        {
            HasSub = true;
            subMenus.Add(subMenu);
        }

        public List<MenuItemBuilder> GetSubMenus()
        {
            if(HasSub)
            {
                // Sorts on every call and returns a new list, so the stored children keep their
                // insertion order.
                return MenuItemSorter.Sort(subMenus); ;
            }
            return new List<MenuItemBuilder>();
        }
    }
}
