/*
 * Registers the Message queue action as a top-level menu item through MEF export, opening the
 * message history details page.
 */
using EltaTor;
using EltaTor.MenuItems;
using System;
using System.ComponentModel.Composition;

namespace ZenvoNo.GUI.Menu
{
    [Export(typeof(IMenuItem))]
    internal class MessageHistoryMenu : ActionMenuItem
    {
        public MessageHistoryMenu()
            : base("{5BBF3BA1-151B-4F0E-B260-87C0BEA18EAC}", "{6C9553A3-D3B0-4968-A996-31BF3F36A51A}", "Message queue", "/MessageHistoryDetails/Index", RelativeDirection.Top, "{1F16850D-6679-4DBE-B3DE-E2C19107EF88}")
        {
        }
    }
}
