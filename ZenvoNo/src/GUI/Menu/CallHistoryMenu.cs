/*
 * Exports a "Call history" menu item so it is discovered as an IMenuItem, linking to
 * /CallHistory/Index.
 */
using EltaTor.MenuItems;
using System.ComponentModel.Composition;

namespace ZenvoNo.GUI.Menu
{
    [Export(typeof(IMenuItem))]
    class CallHistoryMenu : ActionMenuItem
    {
        public CallHistoryMenu()
            : base("{5BBF3BA1-151B-4F0E-B260-87C0BEA18EAC}", "{1F16850D-6679-4DBE-B3DE-E2C19107EF88}", "Call history", "/CallHistory/Index")
        {
        }
    }
}
