/*
 * Adds a "Preferences" menu entry for /PreferencesBar. It is exported through MEF as an IMenuItem,
 * and its last id is the second id that SystemLogMenu passes.
 */
using System.ComponentModel.Composition;
using EltaTor;
using EltaTor.MenuItems;

namespace ZenvoNo.GUI.Menu
{
    [Export(typeof(IMenuItem))]
    internal class PreferencesMenu : ActionMenuItem
    {
        public PreferencesMenu()
            : base("{5BBF3BA1-151B-4F0E-B260-87C0BEA18EAC}", "{99B551F2-1421-451C-9D7B-E097EBEAD06E}", "Preferences", "/PreferencesBar", RelativeDirection.Before, "{7158B98A-EEF2-4943-8F8F-1E0468FD48AA}")
        {
        }
    }
}
