/*
 * Serves the webphone client script to anonymous callers, reading it from an embedded resource and
 * filling in its server address and version placeholders.
 */
using System;
using System.Linq;
using System.Text;
using EltaTor;
using GarmeNia.Settings;
using VeltaBex.GUI.Extension;
using VeltaBex;
using GarmeNia.WCF;
using GarmeNia;
using System.Web.Mvc;
using System.IO;
using EltaTor.ConfigGenerator.Attributes;
using System.Reflection;
using Jint;
using VeltaBex.GUI;
namespace VelneZa.GUI.ConfigForms.Webphone
{
    [ControllerExport("WebphoneAPI")]
    public class WebphoneAPIController : BaseController
    {
        [AllowAnonymous, WebphoneAnonymus]
        public ActionResult Index()
        {
            // The port starts as the one the request came in on and is replaced only by the first
            // non-secured port registered for Webphone. If no such port exists the request port
            // stays; for example, a request on 443 with Webphone on plain 8080 gives host:8080.
            var port = Request.Url.Port;
            var gui = CreateWCFService<IPBXGUIService>();
            var usedPorts = gui.GetUsedPorts("Webphone").ToList();

            if (usedPorts.Count != 0)
            {
                var httpPort = usedPorts.FirstOrDefault(item => !item.IsSecured);
                if (httpPort != null)
                {
                    port = httpPort.Port;
                }
            }
            var serverAddress = string.Empty;
            serverAddress = Request.Url.Host;
            var server = string.Format("{0}:{1}", serverAddress, port);

            const string jsScriptFileName = "VelneZa.GUI.Scripts.ozWebClient.js";
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(jsScriptFileName))
            {
                byte[] buffer = new byte[stream.Length];
                stream.Read(buffer, 0, buffer.Length);
                string strPageScript = Encoding.UTF8.GetString(buffer);
                // Every {SERVER_ADDRESS} becomes host:port and every {VER} becomes the JS/CSS
                // version string.
                return new JavaScriptResult
                {
                    Script = strPageScript.Replace("{SERVER_ADDRESS}", server).Replace("{VER}",ProductVersion.GetJSCssVersion())
                };
            }

        }
    }
}
