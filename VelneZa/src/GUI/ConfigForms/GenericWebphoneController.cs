/*
 * Base for the webphone controllers: it opens a PBX service connection when constructed and works
 * out the host and port a browser should use to reach the webphone. GenerateGeneralResponse fills
 * an embed snippet with these values and renders it in the shared code view.
 */
using System.Linq;
using System.Web.Mvc;
using VeltaBex.GUI;
using EltaTor;
namespace VelneZa.GUI.ConfigForms
{
    class GenericWebphoneController : BaseController
    {
        private readonly IPBXGUIService pbxGUIService;
        protected GenericWebphoneController()
        {
            pbxGUIService = CreateWCFService<IPBXGUIService>();
        }

        /// <summary>
        /// Starts from the current request's port. If the PBX reports Webphone ports, the first one
        /// not marked secured wins: ports 443 secured and 7777 plain give 7777, while secured ports
        /// alone keep the request port.
        /// </summary>
        protected int GetServerPort()
        {
            var serverPort = Request.Url.Port;
            var usedPorts = pbxGUIService.GetUsedPorts("Webphone").ToList();
            if (usedPorts.Count != 0)
            {
                var apiPort = usedPorts.FirstOrDefault(item => !item.IsSecured);
                if (apiPort != null)
                {
                    serverPort = apiPort.Port;
                }
            }
            return serverPort;
        }

        protected string GetServerAddress()
        {
            return Request.Url.Host;
        }

        protected ActionResult GenerateGeneralResponse(string id, string controllerName) 
        {
            var codeFormat = @"<!-- Webphone Button Code -->
<div id=""WebphoneDivID-{0}""> <a href=""http://www.voip-vendor.example"">VoIP call by Ozeki Phone System XE</a></div>
<script type=""text/javascript"" async=""true"" src=""http://{1}/" + controllerName + @"/js?id={0}&host={2}&port={3}""></script>
<!-- END Webphone Button Code -->";

            var serverAddress = GetServerAddress();
            var serverPort = GetServerPort();
            // Slot 1 is host:port for the script source, slots 2 and 3 pass host and port
            // separately as query values, and {0} is the id used in both the div id and the query.
            codeFormat = string.Format(codeFormat, id, serverAddress + ":" + serverPort, serverAddress, serverPort);

            ViewBag.Description = "Please copy the following code into your website HTML. This code will display the operator status display button, and it will allow your website visitors to open the webphone. Note that your firewall needs to be configure properly in order for the webphone to work properly.";
            ViewBag.Model = codeFormat;

            return View("~/GUI/Views/WebphoneCode.cshtml");
        }
    }
}
