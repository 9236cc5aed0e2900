namespace VelneZa.GUI.Views
{
    using EltaTor;

    /// <summary>Shows the page in ViewBag.Src (the test webphone) in a frame.</summary>
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/Iframe.cshtml")]
    public class Iframe : System.Web.Mvc.WebViewPage<dynamic>
    {
        public override void Execute()
        {
            Layout = ViewConfig.Layout;
            WriteLiteral("<iframe src=\""); Write(ViewBag.Src); WriteLiteral("\" width=\"100%\" height=\"600\" frameborder=\"0\"></iframe>\r\n");
        }
    }
}
