namespace VelneZa.GUI.Views
{
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Net.Mail;
    using System.Web.WebPages;
    
    #line 1 "..\..\GUI\Views\OfflineMessageSender2.cshtml"
    using VelneZa.GUI.Models;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/OfflineMessageSender2.cshtml")]
    public partial class OfflineMessageSender2 : System.Web.Mvc.WebViewPage<VelneZa.GUI.Models.SendOfflineMessageModel>
    {
        public OfflineMessageSender2()
        {
        }
        public override void Execute()
        {
            WriteLiteral("<!DOCTYPE html>\r\n<html>\r\n\t<head>\r\n\t\t<title>Ozeki Phone System XE</title>\r\n\t    <style><!-- b" +
                    "ody {background-image:url(\'DllResources/VelneZa/GUI/Content/bg.gif\');" +
                    " background-repeat:repeat-x; color:#553600; margin:5px;} --></style>\r\n          " +
                    "<style type=\"text/css\">\r\n            #borderdiv {margin:0px auto; padding:5px 5p" +
                    "x 10px 5px; border-style:solid; border-color:#553600; border-width:1px; width:410" +
                    "px; border-radius:10px; -webkit-border-radius:10px; -moz-border-radius: 10px;}\r\n   " +
                    "         .inputContainer {width:420px; margin:0px auto;}\r\n            .rowinputD" +
                    "iv {width:410px; margin:0px; padding:0px; border-radius:4px; -webkit-border-radiu" +
                    "s:4px; -moz-border-radius: 4px;}\r\n         </style>\r\n        <script src=\"");
            Write(Url.Content("~/Scripts/jquery.validate.min.js"));
            WriteLiteral("\"");
            WriteLiteral(" type=\"text/javascript\"");
            WriteLiteral(">\r\n        </script>\r\n<script src=\"");
            Write(Url.Content("~/Scripts/jquery.validate.unobtrusive.min.js"));
            WriteLiteral("\"");
            WriteLiteral(" \r\ntype=\"text/javascript\"");
            WriteLiteral("></script>\r\n\t</head>\r\n    <body>\r\n        \r\n        <div");
            WriteLiteral(" style=\'margin:0px auto; width:500px;\'");
            WriteLiteral(">\r\n       \r\n            <form");
            WriteLiteral(" method=\'post\'");
            WriteLiteral(" style=\'margin:0px;\'");
            WriteLiteral(" action=\"SendOfflineMessage\"");
            WriteLiteral(">\r\n                <div>\r\n                    <table");
            WriteLiteral(" style=\'margin:0px auto;\'");
            WriteLiteral("><tr><td><img");
            WriteLiteral(" src=\'DllResources/VelneZa/GUI/Content/phone.gif\'");
            WriteLiteral("></td><td><span");
            WriteLiteral(" style=\'font-size:16px; font-weight:bold;\'");
            WriteLiteral(">There is no available operator please leave a message.</span></td><tr>\r\n    " +
                    "                </table>\r\n                </div>\r\n                <div");
            WriteLiteral(" id=\"borderdiv\"");
            WriteLiteral("  >\r\n                    <div");
            WriteLiteral(" style=\'text-align:justify; font-size:12.5px;\'");
            WriteLiteral(">To make an offline message, please provide the following details in advance:<" +
                    "/div>\r\n                   \r\n                    <div");
            WriteLiteral(" style=\'text-align:left; padding: 5px 0px 0px 0px;\'");
            WriteLiteral(">Customer name*: </div>\r\n                    <div");
            WriteLiteral(" class=\"inputContainer\"");
            WriteLiteral(" >\r\n                        <div");
            WriteLiteral(" class=\"rowinputDiv\"");
            WriteLiteral(">\r\n                          \r\n");
            WriteLiteral("                            ");
            Write(Html.TextBoxFor(m => m.CustomerName));
            WriteLiteral("\r\n");
            WriteLiteral("                            ");
            Write(Html.ValidationMessageFor(m => m.CustomerName));
            WriteLiteral("\r\n                        </div>\r\n                    </div>\r\n                    " +
                    "<div");
            WriteLiteral(" style=\'text-align:left; padding: 5px 0px 0px 0px;\'");
            WriteLiteral(">Contact e-mail*: </div>\r\n                    <div");
            WriteLiteral(" class=\"inputContainer\"");
            WriteLiteral(">\r\n                        <div");
            WriteLiteral(" class=\"rowinputDiv\"");
            WriteLiteral(">\r\n");
            WriteLiteral("                            ");
            Write(Html.TextBoxFor(m => m.SenderEmail));
            WriteLiteral("\r\n");
            WriteLiteral("                            ");
            Write(Html.ValidationMessageFor(m => m.SenderEmail));
            WriteLiteral("\r\n                        </div>                  \r\n                    </div>" +
                    "\r\n                    <div");
            WriteLiteral(" style=\'text-align:left; padding: 5px 0px 0px 0px;\'");
            WriteLiteral(">Subject: </div>\r\n                    <div");
            WriteLiteral(" class=\"inputContainer\"");
            WriteLiteral(">\r\n                        <div");
            WriteLiteral(" class=\"rowinputDiv\"");
            WriteLiteral(">\r\n");
            WriteLiteral("                            ");
            Write(Html.TextBoxFor(m => m.MessageSubject));
            WriteLiteral("\r\n");
            WriteLiteral("                            ");
            Write(Html.ValidationMessageFor(m => m.MessageSubject));
            WriteLiteral("\r\n                        </div>                                          \r\n    " +
                    "                </div>\r\n                    <div");
            WriteLiteral(" style=\'text-align:left; padding: 5px 0px 0px 0px;\'");
            WriteLiteral(">Your message*: </div>\r\n                    <div");
            WriteLiteral(" class=\"inputContainer\"");
            WriteLiteral(">\r\n                        <div");
            WriteLiteral(" class=\"rowinputDiv\"");
            WriteLiteral(">\r\n                            ");
            WriteLiteral("\r\n                            \r\n                            ");
            WriteLiteral("\r\n                            <textarea");
            WriteLiteral(" data-val=\"true\"");
            WriteLiteral(" data-val-required=\"The Message field is required.\"");
            WriteLiteral(" id=\"MessageText\"");
            WriteLiteral(" name=\"MessageText\"");
            WriteLiteral("  style=\"width: 360px; height: 100px \"");
            WriteLiteral(">");
            Write(Model.MessageText);
            WriteLiteral("</textarea>\r\n                            <p>  ");
            Write(Html.ValidationMessageFor(m => m.MessageText));
            WriteLiteral("\r\n                        </div>                                          \r\n  " +
                    "                  </div>\r\n");
            WriteLiteral("                    ");
            Write(Html.HiddenFor(m => m.WebphoneId));
            WriteLiteral("\r\n");
            WriteLiteral("                    ");
            Write(Html.HiddenFor(m => m.RefererUrl));
            WriteLiteral("\r\n                   \r\n                    <div");
            WriteLiteral(" style=\'font-size:12.5px;\'");
            WriteLiteral(">* indicates required fields</div><input");
            WriteLiteral(" type=\'hidden\'");
            WriteLiteral(" name=\'Command\'");
            WriteLiteral(" value=\'processform\'");
            WriteLiteral(">\r\n                                                                " +
                    "                    <div");
            WriteLiteral(" style=\'text-align:center; padding:10px 0px 0px 0px;\'");
            WriteLiteral("><input");
            WriteLiteral(" type=\'submit\'");
            WriteLiteral(" value=\'Send message\'");
            WriteLiteral("></div>\r\n                </div>\r\n            </form>\r\n            <div");
            WriteLiteral(" style=\'font-size:11px; text-align:center; margin:5px 0px;\'");
            WriteLiteral(">Powered by <a");
            WriteLiteral(" style=\'font-size:11px; color:orange; font-weight:bold;\'");
            WriteLiteral(" href=\'http://www.vendor.example\'");
            WriteLiteral(">Ozeki XE</a></div>\r\n        </div>\r\n        <script");
            WriteLiteral(" type=\"text/javascript\"");
            WriteLiteral(">\r\n            window.resizeTo(700, 550);\r\n        </script>\r\n    </body>\r\n</" +
                    "html>");
        }
    }
}
#pragma warning restore 1591
