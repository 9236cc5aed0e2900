/*
 * Exports an Addressbook menu item through MEF; the constructor hands the base two fixed GUID
 * strings, the label and the URL /Addressbook/Index?subMenu=Contacts.
 */
using System.ComponentModel.Composition;
using VelraVia.GUI.Controllers;
using EltaTor.MenuItems;

namespace VelraVia.GUI.Menu
{
    [Export(typeof(IMenuItem))]
    class AddressbookMenu : ActionMenuItem
    {
        #region Constructors

        public AddressbookMenu() :
            base("{5BBF3BA1-151B-4F0E-B260-87C0BEA18EAC}",
                 "{844DD275-35D4-4EFE-8D7F-60F03B5D692D}",
                 "Addressbook", string.Format("/{0}/{1}?subMenu=Contacts", "Addressbook", "Index"))
        {
        }

        #endregion

    }
}
