/*
 * Adds a "Logs" menu entry for /System/Index, exported through MEF as an IMenuItem, and shares its
 * first id with PreferencesMenu.
 */
using EltaTor;
using EltaTor.MenuItems;
using System.ComponentModel.Composition;

namespace ZenvoNo.GUI.Menu
{
    [Export(typeof(IMenuItem))]
    internal class SystemLogMenu : ActionMenuItem
    {
        public SystemLogMenu()
            : base("{5BBF3BA1-151B-4F0E-B260-87C0BEA18EAC}", "{7158B98A-EEF2-4943-8F8F-1E0468FD48AA}", "Logs", "/System/Index", RelativeDirection.Before, "{6C9553A3-D3B0-4968-A996-31BF3F36A51A}")
        {
        }
    }
}
