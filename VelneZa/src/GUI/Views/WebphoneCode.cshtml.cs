namespace VelneZa.GUI.Views
{
    using System.Web.Mvc;
    using System.Net.Mail;
    using System.Web.WebPages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/WebphoneCode.cshtml")]
    public partial class WebphoneCode : System.Web.Mvc.WebViewPage<dynamic>
    {
        public WebphoneCode()
        {
        }
        public override void Execute()
        {
WriteLiteral("<h4> ");

           Write(ViewBag.Description);

WriteLiteral("</h4>\r\n<pre");

WriteLiteral(" class=\"syntax html\"");

WriteLiteral(">\r\n");

WriteLiteral("    ");

       Write(ViewBag.Model);

WriteLiteral("\r\n</pre>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    $.syntax({ blockLayout: \"fixed\", theme: \"modern\" });\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
