/*
 * Adds an "Outside lines" menu entry for /OutsideLines/Index, exported through MEF as an
 * IMenuItem; unlike its siblings, it passes no direction and no related id.
 */
using System.ComponentModel.Composition;
using EltaTor;
using EltaTor.MenuItems;

namespace ZenvoNo.GUI.Menu
{
    [Export(typeof(IMenuItem))]
    internal class OutsideLinesMenu : ActionMenuItem
    {
        public OutsideLinesMenu()
            : base("{A287B034-AAD5-4510-BD73-82123B164F03}", "{C86432B6-7D36-4B4E-811F-A85AE80A0409}", "Outside lines", "/OutsideLines/Index")
        {
        }
    }
}
