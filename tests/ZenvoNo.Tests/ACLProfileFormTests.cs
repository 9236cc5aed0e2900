using System.IO;
using System.Web;
using System.Web.Hosting;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.WebPages;
using VeltaBex.Config.ACL;
using VeltaBex.GUI.ACL;
using ZenvoNo.GUI.Views;
using Xunit;

namespace ZenvoNo.Tests
{
    public class ACLProfileFormTests
    {
        /// <summary>The site's layout as far as the form needs it: the page's body inside the layout's markup.</summary>
        class SiteLayout : WebPage
        {
            public override void Execute() { WriteLiteral("<layout>"); Write(RenderBody()); WriteLiteral("</layout>"); }
        }

        /// <summary>The site's views as the page finds them: only its layout.</summary>
        class SiteViews : IVirtualPathFactory
        {
            public bool Exists(string virtualPath) { return virtualPath == EltaTor.ViewConfig.Layout; }
            public object CreateInstance(string virtualPath) { return new SiteLayout(); }
        }

        class ACL : Controller { }

        class NoView : IView { public void Render(ViewContext viewContext, TextWriter writer) { } }

        // ACL/GetConfig opened in the browser (the grid's "Add profile" and "Configure" links) draws the
        // profile form inside the site's layout, which brings the jQuery its inline script and ACLScript.js use.
        [Fact]
        public void TheProfileFormOpenedByItsLinkIsDrawnInsideTheSiteLayout()
        {
            var model = new ACLConfigModel(new ACLConfig("009", "Operators", true, false, false, "Everybody"));
            var http = new HttpContextWrapper(new HttpContext(new SimpleWorkerRequest("/", Path.GetTempPath(), "ACL/GetConfig/009", "", TextWriter.Null)));
            var writer = new StringWriter();
            var form = new ConfigureACL { VirtualPath = "~/GUI/Views/ConfigureACL.cshtml", VirtualPathFactory = new SiteViews() };
            form.ViewData = new ViewDataDictionary<ACLConfigModel>(model);
            form.ViewContext = new ViewContext(new ControllerContext(http, new RouteData(), new ACL()), new NoView(), form.ViewData, new TempDataDictionary(), writer);
            form.InitHelpers();

            form.ExecutePageHierarchy(new WebPageContext(http, null, model), writer, null);

            string page = writer.ToString();
            Assert.StartsWith("<layout>", page);
            Assert.Contains("id=\"AclForm\"", page);
            Assert.EndsWith("</layout>", page);
        }
    }
}
