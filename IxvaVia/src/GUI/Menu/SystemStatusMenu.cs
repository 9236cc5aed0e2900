/*
 * Exports a "System status" menu entry that opens /SystemStatus/Index, passing the error report
 * entry's identifier with RelativeDirection.First.
 */
using System.ComponentModel.Composition;
using EltaTor;
using EltaTor.MenuItems;

namespace IxvaVia.GUI.Menu
{
    [Export(typeof(IMenuItem))]
    class SystemStatusMenu : ActionMenuItem
    {
        public SystemStatusMenu()
            : base("{87589CEB-FF32-48A9-8EE8-59FB3C1B5C1A}", "{813C29C1-54F1-4041-ABE1-BF4ADD70044B}", "System status", "/SystemStatus/Index", RelativeDirection.First, "{7F8CC2DB-29BC-4237-ADDA-6BD3B81EC8CE}")
        {

        }
    }
}
