/*
 * Registers the Security action as a top-level menu item through MEF export, opening the security
 * bar page.
 */
using EltaTor;
using EltaTor.MenuItems;
using System.ComponentModel.Composition;

namespace ZenvoNo.GUI.Menu
{
    [Export(typeof(IMenuItem))]
    public class SecurityMenu : ActionMenuItem
    {
        public SecurityMenu()
            : base("{5BBF3BA1-151B-4F0E-B260-87C0BEA18EAC}", "{551E7C63-4CE7-41D6-ADF6-F6D2CA5E1554}", "Security", "/SecurityBar", RelativeDirection.Top, "{99B551F2-1421-451C-9D7B-E097EBEAD06E}")
        {
        }
    }
}
