/*
 * Exports a menu entry labelled SQL API as an IMenuItem; choosing it opens /DatabaseGrid/Index.
 */
using System.ComponentModel.Composition;

using EltaTor.MenuItems;

namespace OzDatabasePlugin.GUI.Menu
{
    [Export(typeof(IMenuItem))]
    class SQLApiMenu : ActionMenuItem
    {
        public SQLApiMenu()
            : base("{A6540149-AFE3-47CF-9CAE-E66CA1102FF0}", "{5F2486D6-E48D-417D-B3C0-BD3D12DE4120}", "SQL API", "/DatabaseGrid/Index")
        {
        }
    }
}
