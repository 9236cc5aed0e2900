/*
 * Adds a "Dial plan" menu entry for /Dialplan/Index. It is exported through MEF as an IMenuItem,
 * and its last id is the second id that ExtensionsMenu passes.
 */
using System.ComponentModel.Composition;
using EltaTor;
using EltaTor.MenuItems;

namespace ZenvoNo.GUI.Menu
{
    [Export(typeof(IMenuItem))]
    internal class DialPlanMenu : ActionMenuItem
    {
        public DialPlanMenu()
            : base("{A287B034-AAD5-4510-BD73-82123B164F03}", "{E67C801B-210E-4B07-9286-863E5F28D23D}", "Dial plan", "/Dialplan/Index", RelativeDirection.Before, "{C9E909E7-143B-4041-BD38-C6907C2E468D}")
        {
        }
    }
}
