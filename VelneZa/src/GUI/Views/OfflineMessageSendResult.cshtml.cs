namespace VelneZa.GUI.Views
{
    using System.Web.Mvc;
    using System.Net.Mail;
    using System.Web.WebPages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/OfflineMessageSendResult.cshtml")]
    public partial class OfflineMessageSendResult : System.Web.Mvc.WebViewPage<dynamic>
    {
        public OfflineMessageSendResult()
        {
        }
        public override void Execute()
        {
            WriteLiteral("<!DOCTYPE html>\r\n<html>\r\n\t<head>\r\n\t\t<title>Ozeki Phone System XE</title>\r\n\t    " +
                    "<style><!-- body {background-image:url(\'DllResources/VelneZa/GUI/Conte" +
                    "nt/bg.gif\'); background-repeat:repeat-x; color:#553600; margin:5px;} --></style>" +
                    "\r\n          <style type=\"text/css\">\r\n            #borderdiv {margin:0px auto; p" +
                    "adding:5px 5px 10px 5px; border-style:solid; border-color:#553600; border-width:1" +
                    "px; width:650px; border-radius:10px; -webkit-border-radius:10px; -moz-border-radi" +
                    "us: 10px;}\r\n         </style>\r\n      \r\n\t</head>\r\n    <body>\r\n        \r\n        " +
                    "<div");
            WriteLiteral(" style=\'margin:0px auto; width:700px;\'");
            WriteLiteral(">\r\n          \r\n               \r\n                <div");
            WriteLiteral(" id=\"borderdiv\"");
            WriteLiteral("  >\r\n                  <div>\r\n                    <table");
            WriteLiteral(" style=\'margin:0px auto;\'");
            WriteLiteral("><tr><td><img");
            WriteLiteral(" src=\'DllResources/VelneZa/GUI/Content/phone.gif\'");
            WriteLiteral("></td><td><span");
            WriteLiteral(" style=\'font-size:16px; font-weight:bold;\'");
            WriteLiteral(">Thank you for left a message, our helpdesk will contact you as soon possible" +
                    ".</span></td><tr>\r\n                    </table>\r\n                </div>\r" +
                    "\n                </div>\r\n        \r\n            <div");
            WriteLiteral(" style=\'font-size:11px; text-align:center; margin:5px 0px;\'");
            WriteLiteral(">Powered by <a");
            WriteLiteral(" style=\'font-size:11px; color:orange; font-weight:bold;\'");
            WriteLiteral(" href=\'http://www.vendor.example\'");
            WriteLiteral(">Ozeki XE</a></div>\r\n        </div>\r\n    </body>\r\n</html>");
        }
    }
}
#pragma warning restore 1591
