/*
 * Exports a menu entry labelled "Send error report" that opens /ErrorReport/Index, with
 * RelativeDirection.Last in its positioning arguments.
 */
using System.ComponentModel.Composition;
using EltaTor;
using EltaTor.MenuItems;

namespace IxvaVia.GUI.Menu
{
    [Export(typeof(IMenuItem))]
    class GenerateErrorReport : ActionMenuItem
    {
        public GenerateErrorReport()
            : base("{87589CEB-FF32-48A9-8EE8-59FB3C1B5C1A}", "{7F8CC2DB-29BC-4237-ADDA-6BD3B81EC8CE}", "Send error report", "/ErrorReport/Index", RelativeDirection.Last, "{BB5C9CED-3F10-403B-A327-198866E19064}")
        {

        }
    }
}
