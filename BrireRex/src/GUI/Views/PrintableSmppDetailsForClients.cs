namespace BrireRex.GUI.Views
{
    using System;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/PrintableSmppDetailsForClients.cshtml")]
    public class PrintableSmppDetailsForClients : System.Web.Mvc.WebViewPage<dynamic>
    {
#line hidden
        public PrintableSmppDetailsForClients()
        {
        }
        public override void Execute()
        {
WriteLiteral("<link");

WriteLiteral(" href=\"/DllResources/ZenvoNo/GUI/Content/sipdetails.css\"");

WriteLiteral(" rel=\"stylesheet\"");

WriteLiteral(" type=\"text/css\"");

WriteLiteral(" />\r\n\r\n<script");

WriteLiteral(" src=\"/DllResources/TalnoTro/GUI/Scripts/SendLinkInEmail.js\"");

WriteLiteral("></script>\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    function getTableStrings(tableId) {\r\n\r\n        var stringArr = new Arra" +
"y();\r\n        $(\'#\' + tableId).find(\"td:not([colspan])\").each(function () {\r\n    " +
"        stringArr.push($(this).text());\r\n        });\r\n\r\n        return strin" +
"gArr;\r\n    };\r\n\r\n    function getTableHeader(tableId) {\r\n\r\n        return $" +
"(\'#\' + tableId).find(\'td[colspan]\').text();\r\n    };\r\n\r\n    function getEmailC" +
"ontent() {\r\n        var emailContent = \"\";\r\n\r\n        //detail-table-0\r\n     " +
"   emailContent += getTableContent(\'detail-table-0\');\r\n        emailContent +=" +
" \"\\r\\n\";\r\n\r\n\r\n        return emailContent;\r\n    }\r\n\r\n    function getTableCon" +
"tent(tableId) {\r\n\r\n        var tableHeader = getTableHeader(tableId);\r\n        " +
"var tableContent = getTableStrings(tableId);\r\n        var content = \"\";\r\n\r\n   " +
"     content += tableHeader + \"\\r\\n\";\r\n\r\n        for (var i = 0; i < tableCont" +
"ent.length; i++) {\r\n            content += $.trim(tableContent[i]);\r\n\r\n      " +
"      if (i % 2 == 1)\r\n                content += \"\\r\\n\";\r\n            else\r" +
"\n                content += \' \';\r\n        }\r\n\r\n        return content;\r\n    }" +
"\r\n\r\n    function SendDetailsViaEmail() {\r\n        var sendEmailClass = new Send" +
"LinkInEmail();\r\n      \r\n        sendEmailClass.ShowSendingPopUp(\"Send SMPP ac" +
"count details\", \"");

 Write(Html.Raw(HttpUtility.JavaScriptStringEncode(string.Format("SMPP details for extension {0}.", Model.UserName))));

WriteLiteral("\", getEmailContent());\r\n    }\r\n\r\n</script>\r\n\r\n<div");

WriteLiteral(" class=\"descriptionContainer\"");

WriteLiteral(">\r\n<div");

WriteLiteral(" class=\"sipDescription\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"leftFloated\"");

WriteLiteral(" style=\"width: 305px\"");

WriteLiteral(">\r\n            <h1");

WriteLiteral(" class=\"phoneNum\"");

WriteLiteral(" style=\"text-align: left\"");

WriteLiteral(">");

Write(Model.UserName);

WriteLiteral("</h1>\r\n            <br />\r\n\r\n");

            
            #line 80 "..\..\GUI\Views\PrintableSmppDetailsForClients.cshtml"
              
                if (!Model.IsPrinterFriendlyVersion)
                {
                    
            
            #line default
            #line hidden
WriteLiteral("                <div");

WriteLiteral(" class=\"printDiv\"");

WriteLiteral(" onclick=\"SendDetailsViaEmail();\"");

WriteLiteral(">\r\n                    <img");

WriteLiteral(" src=\"/DllResources/ZenvoNo/GUI/Content/sip_details_icon.png\"");

WriteLiteral(" alt=\"send email\"");

WriteLiteral(" />\r\n                    <span>Send in e-mail</span>\r\n                </div" +
">\r\n");

WriteLiteral("                <div");

WriteLiteral(" class=\"printDiv\"");

WriteAttribute("onclick", Tuple.Create(" onclick=\"", 2256), Tuple.Create("\"", 2378)
            
            #line 88 "..\..\GUI\Views\PrintableSmppDetailsForClients.cshtml"
, Tuple.Create(Tuple.Create("", 2266), Tuple.Create("window.open(\'../SmppServerExtensionDetails/PrintableDetails?printerFriendly=t" +
"rue&id=", 2266), true)
            
            #line 88 "..\..\GUI\Views\PrintableSmppDetailsForClients.cshtml"
  , Tuple.Create(Tuple.Create("", 2350), Tuple.Create<System.Object, System.Int32>(
            
            #line 88 "..\..\GUI\Views\PrintableSmppDetailsForClients.cshtml"
               HttpUtility.JavaScriptStringEncode(Model.UserName)

            #line default
            #line hidden
, 2350), false)
, Tuple.Create(Tuple.Create("", 2365), Tuple.Create("\',", 2365), true)
, Tuple.Create(Tuple.Create(" ", 2367), Tuple.Create("\'_blank\');", 2368), true));

WriteLiteral(" style=\"float: right\"");

WriteLiteral(">\r\n                    <img");

WriteLiteral(" src=\"/DllResources/ZenvoNo/GUI/Content/sip_details_printer.png\"");

WriteLiteral(" alt=\"printer friendly version\"");

WriteLiteral(" />\r\n                    <span>Printer-friendly version</span>\r\n                </div" +
">\r\n");

                }

WriteLiteral("\r\n\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"rightFloated\"");

WriteLiteral(">\r\n            <h1>Account details for SMS extension ");

Write(Model.UserName);

WriteLiteral(" </h1>\r\n            <h1>on PBX ");

Write(Model.ServerAddress);

WriteLiteral("</h1>\r\n            <h1><span");

WriteLiteral(" class=\"brand\"");

WriteLiteral(">OZEKI</span><span");

WriteLiteral(" class=\"OPS\"");

WriteLiteral("> Phone System </span><span");

WriteLiteral(" class=\"xe\"");

WriteLiteral(">XE</span></h1>\r\n            <h2><a");

WriteLiteral(" href=\"http://www.ozekiphone.example\"");

WriteLiteral(" title=\"Ozeki Phone System XE\"");

WriteLiteral(">www.ozekiphone.example</a></h2>\r\n        </div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"clearDiv\"");

WriteLiteral("></div>\r\n      <br />\r\n      <table");

WriteLiteral(" class=\"SIPdetailsLeftFloated\"");

WriteLiteral(" id=\"detail-table-0\"");

WriteLiteral(" style=\"width: 350px;\"");

WriteLiteral(">\r\n        <tr");

WriteLiteral(" class=\"thRow\"");

WriteLiteral(">\r\n            <td");

WriteLiteral(" colspan=\"2\"");

WriteLiteral(">Account Details</td>\r\n        </tr>\r\n          <tr");

WriteLiteral(" class=\"even\"");

WriteLiteral(">\r\n              <td>UserName:</td>\r\n              <td>");

Write(Model.UserName);

WriteLiteral("</td>\r\n          </tr>\r\n        <tr");

WriteLiteral(" class=\"odd\"");

WriteLiteral(">\r\n             <td>Smpp server address:</td>\r\n            <td>");

Write(string.Format("{0}:{1}", Model.ListenedAddress, Model.ListenedPort));

WriteLiteral("</td>\r\n        </tr>\r\n     ");

WriteLiteral("\r\n    </table>\r\n\r\n</div>");

        }
    }
}
#pragma warning restore 1591
