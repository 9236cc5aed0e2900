/*
 * Adds an "Extensions" menu entry for /Extensions/Index. It is exported through MEF as an
 * IMenuItem, and its last id is the second id that OutsideLinesMenu passes.
 */
using System.ComponentModel.Composition;
using EltaTor;
using EltaTor.MenuItems;

namespace ZenvoNo.GUI.Menu
{
    [Export(typeof(IMenuItem))]
    internal class ExtensionsMenu : ActionMenuItem
    {
        public ExtensionsMenu()
            : base("{A287B034-AAD5-4510-BD73-82123B164F03}", "{4F33979F-B321-4F24-B61F-FD3F5291DE77}", "Extensions", "/Extensions/Index", RelativeDirection.Before, "{C86432B6-7D36-4B4E-811F-A85AE80A0409}")
        {
        }
        
    }
}
