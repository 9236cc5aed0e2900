using System.IO;
using System.Web;
using System.Web.Hosting;
using System.Web.Mvc;
using System.Web.Routing;
using PluginTests;
using VelneZa.GUI.ConfigForms.Webphone;
using VeltaBex.GUI;
using Xunit;
using ZenvoNo.GUI;

namespace VelneZa.Tests
{
    public class WebphoneApiTests
    {
        /// <summary>The web server's ports, of which the webphone's are read (none set here).</summary>
        [System.ComponentModel.Composition.Export(typeof(EltaTor.Config.IWebServerConfigStore))]
        public class WebServerSettings : GarmeNia.Settings.BaseCollectionConfigStore<EltaTor.Config.WebServerConfig>, EltaTor.Config.IWebServerConfigStore
        {
            protected override string LoggerName { get { return "test.WebServerSettings"; } }
            protected override string ConfigName { get { return "WebServerSettings"; } }
            protected override string GetId(EltaTor.Config.WebServerConfig config) { return config.ConfigSection; }
        }

        /// <summary>
        /// The webphone page's /WebphoneAPI script: the gateway client embedded in the assembly, with the
        /// server address (the request's host and port, as no webphone port is set) and the version filled in.
        /// </summary>
        [Fact]
        public void WebphoneApiServesTheGatewayClient()
        {
            Engine.Start(typeof(WebServerSettings));
            var pbxGuiService = new WcfService(typeof(IPBXGUIService), typeof(PBXGUIService));
            try
            {
                using (var api = new WebphoneAPIController())
                {
                    var request = new HttpContext(new SimpleWorkerRequest("/", Path.GetTempPath(), "WebphoneAPI", "ver=1", TextWriter.Null));
                    var route = new RouteData();
                    route.Values["controller"] = "WebphoneAPI";
                    route.Values["action"] = "Index";
                    api.ControllerContext = new ControllerContext(new HttpContextWrapper(request), route, api);
                    var server = request.Request.Url.Host + ":" + request.Request.Url.Port;

                    var script = Assert.IsType<JavaScriptResult>(api.Index()).Script;

                    Assert.Contains("var OzWebClient", script);
                    Assert.Contains("gateway at " + server + ", version " + VelneZa.GUI.ProductVersion.GetJSCssVersion(), script);
                }
            }
            finally
            {
                pbxGuiService.Dispose();
            }
        }

        /// <summary>
        /// The auth id a webphone keeps to log in again ("address|password", encrypted) decrypts to what was
        /// encrypted.
        /// </summary>
        [Fact]
        public void ARememberedAuthIdDecryptsToItsAddressAndPassword()
        {
            Assert.Equal("192.0.2.1|pw2000", VelneZa.Util.Encryptor.Decrypt(VelneZa.Util.Encryptor.Encrypt("192.0.2.1|pw2000")));
        }
    }
}
