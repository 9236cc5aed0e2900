/*
 * Exports a menu item titled "HTTP API" under the HTTPAPI menu ID through MEF. Its route is built
 * from HttpAPIDetailsController constants, which gives the path "/HTTPAPIDetails/Index".
 */
namespace DradaRia.GUI.Menu
{
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using EltaTor.MenuItems;

    [SuppressMessage("Microsoft.Usage", "CA2218:OverrideGetHashCodeOnOverridingEquals", Justification = "Reviewed. Suppression is OK here.")]
    [Export(typeof(IMenuItem))]
    internal class HTTPApiMenu : ActionMenuItem
    {
        public HTTPApiMenu()
            : base(
                "{A6540149-AFE3-47CF-9CAE-E66CA1102FF0}",
                HttpMenuID.HTTPAPI,
                "HTTP API",
                string.Format("/{0}/{1}", HttpAPIDetailsController.ControllerName, HttpAPIDetailsController.IndexAction))
        {
        }
    }
}
