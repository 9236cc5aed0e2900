using System.IO;
using System.Web;
using System.Web.Hosting;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.WebPages;
using GarmeNia.ServiceLocator;
using PluginTests;
using VeltaBex;
using VeltaBex.Config.PBX;
using VeltaBex.Config.SIP;
using VeltaBex.GUI.User;
using ZenvoNo.GUI;
using ZenvoNo.GUI.SIPExtension;
using ZenvoNo.GUI.User;
using ZenvoNo.GUI.Views;
using Xunit;

namespace ZenvoNo.Tests
{
    public class SIPExtensionFormTests
    {
        /// <summary>The SIP extension form's controller with its GUI services in process (it asks the user GUI service over WCF itself).</summary>
        class SIPExtensionForm : SIPExtensionExtensionConfigGeneratorController
        {
            public static SIPExtensionForm Create()
            {
                var form = new SIPExtensionForm { GUIService = new SIPExtensionProvider(), PbxguiService = new PBXGUIService() };
                var http = new HttpContextWrapper(new HttpContext(new SimpleWorkerRequest("/", Path.GetTempPath(), "SIPExtensionConfigGenerator/Index", "", TextWriter.Null)));
                var route = new RouteData();
                route.Values["controller"] = "SIPExtensionConfigGenerator";
                form.ControllerContext = new ControllerContext(new RequestContext(http, route), form);
                return form;
            }
        }

        // Configure and OK with nothing changed: the page posts the fields as it draws them, and the extension keeps its
        // password, which the registration still finds.
        [Fact]
        public void AnUnchangedConfigureKeepsTheStoredPassword()
        {
            Pbx.Start(new[] { typeof(global::ZenvoNo.SIPRegAuthManager), typeof(global::ZenvoNo.Config.SIPExtensionConfigStore), typeof(global::ZenvoNo.Config.UserConfigStore),
                typeof(global::ZenvoNo.GUI.Extensions.ExtensionProviderManager) });
            ServiceLocator.GetService<ISIPExtensionConfigStore>().Add(new SIPExtensionInfo("2000", "2000", "pw2000", true));

            using (new WcfService(typeof(IUserGUIService), typeof(UserGUIService)))
            {
                var form = SIPExtensionForm.Create();
                var result = SIPExtensionForm.Create().Receive(new FormCollection(ConfigFormPage.Posted(ConfigFormPage.Render((ViewResult)form.Index("2000"), form.ControllerContext))));
                Assert.Null(result.Data.GetType().GetProperty("ValidationResults"));
            }
            Assert.Equal("pw2000", ServiceLocator.GetService<ISIPRegAuthManager>().GetSIPExtensionInfo("2000").Password);
        }

        class Details : Controller { }

        class NoView : IView { public void Render(ViewContext viewContext, TextWriter writer) { } }

        // The extension's printable details page (SIPExtensionDetails/PrintableDetails, its printer-friendly copy drawn
        // without the site's layout): its "Send in e-mail" script names the extension in the subject as the number's
        // text, so 0100 stays 0100 (not the octal 64).
        [Fact]
        public void ThePrintableDetailsNameTheExtensionInTheEmailSubjectAsItsNumber()
        {
            var pbxConfig = new PBXConfig();
            pbxConfig.ListenedPorts.Insert(0, new TransportInfoConfig("192.0.2.1", Ozeki.Network.TransportType.Udp, 5060, true));
            var model = new SIPDetailsModel(pbxConfig, new SIPExtensionInfo("0100", "0100", "pw0100", true), "192.0.2.1", "0100", "0100", "0100", "0100", "pw0100") { IsPrinterFriendlyVersion = true };
            var http = new HttpContextWrapper(new HttpContext(new SimpleWorkerRequest("/", Path.GetTempPath(), "SIPExtensionDetails/PrintableDetails", "id=0100", TextWriter.Null)));
            var writer = new StringWriter();
            var page = new PrintableExtDetails { VirtualPath = "~/GUI/Views/PrintableExtDetails.cshtml" };
            page.ViewData = new ViewDataDictionary<dynamic>(model);
            page.ViewContext = new ViewContext(new ControllerContext(http, new RouteData(), new Details()), new NoView(), page.ViewData, new TempDataDictionary(), writer);
            page.InitHelpers();

            page.ExecutePageHierarchy(new WebPageContext(http, null, model), writer, null);

            Assert.Contains("\"SIP Account details for extension \" + \"0100\" + \".\"", writer.ToString());
        }
    }
}
