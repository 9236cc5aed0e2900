/*
 * Registers through composition a menu entry labelled with Constants.DisplayName. The entry opens
 * /SdkDetails/Index, a URL built from SdkDetailsController's constants.
 */
using System.ComponentModel.Composition;
using EltaTor.MenuItems;

namespace OPSSDKPlugin.GUI.SDK.Menu
{
    [Export(typeof(IMenuItem))]
    class SdkMenu : ActionMenuItem
    {
        public const string SdkMenuItemId = "{C71B885C-7FA6-4016-AE94-BFDD7949DBAF}";

        public SdkMenu()
            : base("{A6540149-AFE3-47CF-9CAE-E66CA1102FF0}", SdkMenuItemId, Constants.DisplayName, string.Format("/{0}/{1}", SdkDetailsController.ControllerName, SdkDetailsController.IndexAction))
        {
        }
    }
}
