/*
 * Produces the embed page for one webphone extension and picks the view by the stored extension
 * type. Developer-friendly extensions get a code view fed with the server host and webphone port.
 * All others get the generic code view with a link to the webphone page.
 */
using System.Web.Mvc;
using System.ComponentModel.Composition;
using EltaTor;
using VeltaBex.Config.WebphoneExtension;
using VeltaBex.GUI.Abstract;

namespace VelneZa.GUI.ConfigForms.Extension
{
    [ControllerExport(Name)]
    class WebphoneExtensionGenerateHtmlController : GenericWebphoneController
    {
        public const string Name = "WebphoneExtensionGenerateHtml";
        private readonly IExtensionGUIService<WebphoneExtensionConfig> webphoneService;

        public WebphoneExtensionGenerateHtmlController()
        {
            webphoneService = CreateWCFService<IExtensionGUIService<WebphoneExtensionConfig>>();
        }

        public ActionResult Index(string id)
        {
            var extensionConfig = webphoneService.Get(id);
            if (extensionConfig == null)
            {
                // An unknown id yields an empty response instead of a view.
                return new EmptyResult();
            }
            if (extensionConfig.WebphoneExtensionType == WebphoneExtensionType.DeveloperFriendly)
            {
                ViewBag.ServerAddress = GetServerAddress();
                ViewBag.ServerPort = GetServerPort();
                return View("~/GUI/Views/WebphoneExtensionDeveloperFriendlyCode.cshtml");
            }
            // The link is built from the request host and the port chosen by GetServerPort, over
            // plain http.
            ViewBag.Model = string.Format("<a href=\"http://{0}:{1}/webphone\" target=\"_blank\">Open wepphone extension</a>", GetServerAddress(), GetServerPort());
            ViewBag.Description = "Please copy the following code into your website HTML. Note that your firewall needs to be configure properly in order for the webphone to work properly.";

            return View("~/GUI/Views/WebphoneCode.cshtml");

        }
    }
}
