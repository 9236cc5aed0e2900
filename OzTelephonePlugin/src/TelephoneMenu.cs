/*
 * Adds a Phones entry to the admin menu through MEF, pointing at /TelephoneGrid/Index; the
 * constructor only passes fixed identifiers and labels to ActionMenuItem.
 */
using System.ComponentModel.Composition;
using EltaTor;
using EltaTor.MenuItems;

namespace OzTelephonePlugin
{
    [Export(typeof (IMenuItem))]
    internal class TelephoneMenu : ActionMenuItem
    {
        public TelephoneMenu() :
            base("{A287B034-AAD5-4510-BD73-82123B164F03}",
                 "{C9E909E7-143B-4041-BD38-C6907C2E468D}", "Phones", "/TelephoneGrid/Index",
                 RelativeDirection.Admin, "{4F33979F-B321-4F24-B61F-FD3F5291DE77}")
        {
        }
    }
}
