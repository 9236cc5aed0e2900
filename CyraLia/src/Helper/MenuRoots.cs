using System.ComponentModel.Composition;
using EltaTor.MenuItems;

namespace CyraLia.Helper
{
    /// <summary>
    /// The top menu groups under the menu root that MenuBuilder reads; the plugins' menu items hang under these ids.
    /// </summary>
    public static class MenuRoots
    {
        public const string Root = "{2ED3BAA4-84DB-481B-AA75-57FF8C07E5E3}";
        public const string Connections = "{A287B034-AAD5-4510-BD73-82123B164F03}";
        public const string Tools = "{5BBF3BA1-151B-4F0E-B260-87C0BEA18EAC}";
        public const string Developers = "{A6540149-AFE3-47CF-9CAE-E66CA1102FF0}";
        public const string Help = "{87589CEB-FF32-48A9-8EE8-59FB3C1B5C1A}";
    }

    [Export(typeof(IMenuItem))]
    class ConnectionsMenu : ActionMenuItem
    {
        public ConnectionsMenu() : base(MenuRoots.Root, MenuRoots.Connections, "Connections", "/Home/Index") { }
    }

    [Export(typeof(IMenuItem))]
    class ToolsMenu : ActionMenuItem
    {
        public ToolsMenu() : base(MenuRoots.Root, MenuRoots.Tools, "Tools", "/Home/Index", EltaTor.RelativeDirection.After, MenuRoots.Connections) { }
    }

    [Export(typeof(IMenuItem))]
    class DevelopersMenu : ActionMenuItem
    {
        public DevelopersMenu() : base(MenuRoots.Root, MenuRoots.Developers, "Developers", "/Home/Index", EltaTor.RelativeDirection.After, MenuRoots.Tools) { }
    }

    [Export(typeof(IMenuItem))]
    class HelpMenu : ActionMenuItem
    {
        public HelpMenu() : base(MenuRoots.Root, MenuRoots.Help, "Help", "/Help/Index", EltaTor.RelativeDirection.After, MenuRoots.Developers) { }
    }
}
