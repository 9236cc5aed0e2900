/*
 * Registers through MEF a "Call recording" menu item that links to /CallRecordingBar/Index and is
 * placed after the item whose ID is the last constructor argument.
 */
using System.ComponentModel.Composition;
using VeltaBex.GUI;
using EltaTor;
using EltaTor.MenuItems;

namespace ZenvoNo.GUI.Menu
{
    [Export(typeof(IMenuItem))]
    class CallRecordingMenu : ActionMenuItem
    {
        public CallRecordingMenu() : base("{5BBF3BA1-151B-4F0E-B260-87C0BEA18EAC}", "{DB217E19-57F4-450C-97F9-45F5D805660C}", "Call recording", "/CallRecordingBar/Index", RelativeDirection.After, "{1F16850D-6679-4DBE-B3DE-E2C19107EF88}") { }
    }
}
