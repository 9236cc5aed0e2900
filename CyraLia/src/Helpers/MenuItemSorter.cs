/*
 * Orders sibling menu items by their anchor. Items without an anchor among the siblings keep their
 * input order. The rest are then inserted before or after their anchor, pass by pass, so chains of
 * anchors resolve once each anchor is placed.
 */
using EltaTor;
using System.Collections.Generic;

namespace CyraLia.Helpers
{
    public static class MenuItemSorter
    {
        public static List<MenuItemBuilder> Sort(IList<MenuItemBuilder> list)
        {
            var lstInput = new List<MenuItemBuilder>(list);
            var lstResult = new List<MenuItemBuilder>();
            var lstUnsortable = new List<MenuItemBuilder>();
            foreach (var item in lstInput)
            {
                if (item.MenuItem.InsertRelativeToID == null)
                    lstResult.Add(item);
                else if (FindByID(item.MenuItem.InsertRelativeToID, lstInput) == -1)
                    lstResult.Add(item);
                else
                    lstUnsortable.Add(item);
            }

            while (lstUnsortable.Count > 0)
            {
                var nextlstUnsortable = new List<MenuItemBuilder>();
                var oldCount = lstUnsortable.Count;
                foreach (var item in lstUnsortable)
                {
                    var indx = FindByID(item.MenuItem.InsertRelativeToID, lstResult);
                    if (indx > -1)
                    {
                        // Any direction other than Before puts the item right after its anchor.
                        // Example: with [A], B after A and C before B, the result becomes [A,B]
                        // and then [A,C,B], because items placed earlier in the same pass already
                        // count.
                        if (item.MenuItem.RelativeDirection == RelativeDirection.Before)
                            lstResult.Insert(indx, item);
                        else if (indx == lstResult.Count - 1)
                            lstResult.Add(item);
                        else
                            lstResult.Insert(indx + 1, item);
                    }
                    else
                        nextlstUnsortable.Add(item);
                }

                // A pass that placed nothing means the remaining anchors point at each other in a
                // cycle, so appending the first leftover item guarantees the loop ends.
                if (oldCount == nextlstUnsortable.Count)
                {
                    lstResult.Add(nextlstUnsortable[0]);
                    nextlstUnsortable.RemoveAt(0);
                }

                lstUnsortable = nextlstUnsortable;
            }

            return lstResult;
        }

        /// <summary>
        /// A linear scan that returns the first index with a matching ID, or -1.
        /// </summary>
        private static int FindByID(string ID, IList<MenuItemBuilder> menuItems)
        {
            for (int i = 0; i < menuItems.Count; i++)
                if (menuItems[i].MenuItem.ID == ID) return i;
            return -1;
        }
    }
}
