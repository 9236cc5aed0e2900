/*
 * Adds a "Users" menu entry for /UserGrid/Index. It is exported through MEF as an IMenuItem, and
 * its last id is the second id that DialPlanMenu passes.
 */
using System.ComponentModel.Composition;
using EltaTor;
using EltaTor.MenuItems;

namespace ZenvoNo.GUI.Menu
{
    [Export(typeof(IMenuItem))]
    internal class OfficeUsersMenu : ActionMenuItem
    {
        public OfficeUsersMenu()
            :base("{A287B034-AAD5-4510-BD73-82123B164F03}", "{85EB864B-EC84-4A71-9875-6975009E9937}", "Users", "/UserGrid/Index", RelativeDirection.Before, "{E67C801B-210E-4B07-9286-863E5F28D23D}")
        {
        }
    }
}
