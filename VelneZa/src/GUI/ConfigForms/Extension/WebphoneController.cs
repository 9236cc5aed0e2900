/*
 * Serves the anonymous webphone page: Index puts the extension id, the host the request arrived on
 * and the number to dial into the view bag, and TestWebphone shows an iframe pointed at that page
 * for a given id.
 */
using System.Web.Mvc;
using System.ComponentModel.Composition;
using EltaTor;
using VeltaBex.GUI;

namespace VelneZa.GUI.ConfigForms.Extension
{
    [ControllerExport(Name)]
    class WebphoneController : GenericWebphoneController
    {
        public const string Name = "Webphone";

        [AllowAnonymous]
        [WebphoneAnonymus]
        public ActionResult Index(string id = "", string dial = "")
        {
            ViewBag.ExtensionId = id;
            ViewBag.ServerAddress = GetServerAddress();
            ViewBag.DialedNumer = dial;
            return View("~/GUI/Views/WebphoneExtension.cshtml");
        }

        [WebphoneAnonymus]
        [AllowAnonymous]
        public ActionResult Js()
        {
            return null;
        }

        public ActionResult TestWebphone(string id = "")
        {
            ViewBag.Src = "/Webphone?id=" + id;
            return View("~/GUI/Views/Iframe.cshtml");
        }
    }
}
