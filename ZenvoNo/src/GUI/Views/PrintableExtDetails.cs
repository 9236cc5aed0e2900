namespace ZenvoNo.GUI.Views
{
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/PrintableExtDetails.cshtml")]
    public class PrintableExtDetails : System.Web.Mvc.WebViewPage<dynamic>
    {
        public PrintableExtDetails()
        {
        }
        public override void Execute()
        {
            // Opened on its own (the extension's notification links here): the site's layout brings the
            // jQuery and jQuery UI that the e-mail link uses; the printer-friendly copy stays bare.
            Layout = (bool)Model.IsPrinterFriendlyVersion ? null : EltaTor.ViewConfig.Layout;
WriteLiteral("<link");

WriteLiteral(" href=\"/DllResources/ZenvoNo/GUI/Content/sipdetails.css\"");

WriteLiteral(" rel=\"stylesheet\"");

WriteLiteral(" type=\"text/css\"");

WriteLiteral(" />\r\n\r\n");

            
            #line 3 "..\..\GUI\Views\PrintableExtDetails.cshtml"
  
    var listenedPorts = Model.PbxPreferences.ListenedPorts[0];

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<script");

WriteLiteral(" src=\"/DllResources/TalnoTro/GUI/Scripts/SendLinkInEmail.js\"");

WriteLiteral("></script>\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    ");



WriteLiteral("\r\n    function getTableStrings(tableId) {\r\n\r\n        var stringArr = new Array(" +
");\r\n        $(\'#\' + tableId).find(\"td:not([colspan])\").each(function () {\r\n     " +
"       stringArr.push($(this).text());\r\n        });\r\n\r\n        return stringA" +
"rr;\r\n    };\r\n\r\n    function getTableHeader(tableId) {\r\n\r\n        return $(\'#" +
"\' + tableId).find(\'td[colspan]\').text();\r\n    };\r\n\r\n    function getEmailConten" +
"t() {\r\n        var emailContent = \"\";\r\n\r\n        //detail-table-0\r\n        emai" +
"lContent += getTableContent(\'detail-table-0\');\r\n        emailContent += \"\\r\\n\";\r\n" +
"\r\n        //detail-table-1\r\n        emailContent += getTableContent(\'detail-tabl" +
"e-1\');\r\n        emailContent += \"\\r\\n\";\r\n\r\n        //detail-table-2\r\n        emai" +
"lContent += getTableContent(\'detail-table-2\');\r\n        emailContent += \"\\r\\n\";\r\n" +
"\r\n        //detail-table-3\r\n        emailContent += getTableContent(\'detail-tabl" +
"e-3\');\r\n\r\n        return emailContent;\r\n    }\r\n\r\n    function getTableContent(tab" +
"leId) {\r\n\r\n        var tableHeader = getTableHeader(tableId);\r\n        var table" +
"Content = getTableStrings(tableId);\r\n        var content = \"\";\r\n\r\n        cont" +
"ent += tableHeader + \"\\r\\n\";\r\n\r\n        for (var i = 0; i < tableContent.length"+
"; i++) {\r\n            content += $.trim(tableContent[i]);\r\n\r\n            if (" +
"i % 2 == 1)\r\n                content += \"\\r\\n\";\r\n            else\r\n               " +
" content += \' \';\r\n        }\r\n\r\n        return content;\r\n    }\r\n\r\n    function S" +
"endDetailsViaEmail() {\r\n        var sendEmailClass = new SendLinkInEmail();\r\n   " +
"     sendEmailClass.ShowSendingPopUp(\"Send SIP account details\", \"SIP Account deta" +
"ils for extension \" + ");

            
            #line 63 "..\..\GUI\Views\PrintableExtDetails.cshtml"
Write(Html.Raw(HttpUtility.JavaScriptStringEncode((string)Model.PhoneNumber, true)));

            
            #line default
            #line hidden
WriteLiteral(" + \".\", getEmailContent());\r\n    }\r\n\r\n</script>\r\n\r\n<div");

WriteLiteral(" class=\"descriptionContainer\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"sipDescription\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"leftFloated\"");

WriteLiteral(" style=\"width: 305px\"");

WriteLiteral(">\r\n            <h1");

WriteLiteral(" class=\"phoneNum\"");

WriteLiteral(" style=\"text-align: left\"");

WriteLiteral(">");

            
            #line 75 "..\..\GUI\Views\PrintableExtDetails.cshtml"
             Write(Model.PhoneNumber);

            
            #line default
            #line hidden
WriteLiteral("</h1>\r\n            <br />\r\n\r\n");

            
            #line 78 "..\..\GUI\Views\PrintableExtDetails.cshtml"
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

WriteAttribute("onclick", Tuple.Create(" onclick=\"", 4189), Tuple.Create("\"", 4304)
            
            #line 85 "..\..\GUI\Views\PrintableExtDetails.cshtml"
            , Tuple.Create(Tuple.Create("", 4199), Tuple.Create("window.open(\'/SIPExtensionDetails/PrintableDetails?printerFriendly=true&id=", 4199), true)
            
            #line 85 "..\..\GUI\Views\PrintableExtDetails.cshtml"
            , Tuple.Create(Tuple.Create("", 4276), Tuple.Create<System.Object, System.Int32>(HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode((string)Model.UserName))
            
            #line 85 "..\..\GUI\Views\PrintableExtDetails.cshtml"
                                                                                                                                        , 4277), false)
            
            #line 85 "..\..\GUI\Views\PrintableExtDetails.cshtml"
            , Tuple.Create(Tuple.Create("", 4291), Tuple.Create("\',", 4291), true)
            
            #line 85 "..\..\GUI\Views\PrintableExtDetails.cshtml"
, Tuple.Create(Tuple.Create(" ", 4293), Tuple.Create("\'_blank\');", 4294), true));

WriteLiteral(" style=\"float: right\"");

WriteLiteral(">\r\n                    <img");

WriteLiteral(" src=\"/DllResources/ZenvoNo/GUI/Content/sip_details_printer.png\"");

WriteLiteral(" alt=\"printer friendly version\"");

WriteLiteral(" />\r\n                    <span>Printer-friendly version</span>\r\n           " +
"     </div>\r\n");

            
            #line 92 "..\..\GUI\Views\PrintableExtDetails.cshtml"
}

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"rightFloated\"");

WriteLiteral(">\r\n            <h1>Account details for SIP extension ");

            
            #line 100 "..\..\GUI\Views\PrintableExtDetails.cshtml"
                                            Write(Model.PhoneNumber);

            
            #line default
            #line hidden
WriteLiteral(" </h1>\r\n            <h1>on PBX ");

            
            #line 101 "..\..\GUI\Views\PrintableExtDetails.cshtml"
                        Write(Model.ServerAddress);

            
            #line default
            #line hidden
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

WriteLiteral("></div>\r\n    <br />\r\n    <table");

WriteLiteral(" class=\"SIPdetailsLeftFloated\"");

WriteLiteral(" id=\"detail-table-0\"");

WriteLiteral(" style=\"width: 440px; height: 270px\"");

WriteLiteral(">\r\n        <tr");

WriteLiteral(" class=\"thRow\"");

WriteLiteral(">\r\n            <td");

WriteLiteral(" colspan=\"2\"");

WriteLiteral(">Account Details</td>\r\n        </tr>\r\n        <tr");

WriteLiteral(" class=\"even\"");

WriteLiteral(">\r\n            <td>Phone number:</td>\r\n            <td>");

            
            #line 115 "..\..\GUI\Views\PrintableExtDetails.cshtml"
           Write(Model.PhoneNumber);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n        </tr>\r\n        <tr");

WriteLiteral(" class=\"odd\"");

WriteLiteral(">\r\n            <td>Domain:</td>\r\n            <td>");

            
            #line 119 "..\..\GUI\Views\PrintableExtDetails.cshtml"
           Write(Model.ServerAddress);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n        </tr>\r\n        <tr");

WriteLiteral(" class=\"even\"");

WriteLiteral(">\r\n            <td>User ID:</td>\r\n            <td>");

            
            #line 123 "..\..\GUI\Views\PrintableExtDetails.cshtml"
           Write(string.Format("{0}@{1}", Model.PhoneNumber, Model.ServerAddress));

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n        </tr>\r\n        <tr");

WriteLiteral(" class=\"odd\"");

WriteLiteral(">\r\n            <td>Display name:</td>\r\n            <td>");

            
            #line 127 "..\..\GUI\Views\PrintableExtDetails.cshtml"
           Write(Model.DisplayName);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n        </tr>\r\n        <tr");

WriteLiteral(" class=\"even\"");

WriteLiteral(">\r\n            <td>Username:</td>\r\n            <td>");

            
            #line 131 "..\..\GUI\Views\PrintableExtDetails.cshtml"
           Write(Model.UserName);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n        </tr>\r\n        <tr");

WriteLiteral(" class=\"odd\"");

WriteLiteral(">\r\n            <td>Authorization name:</td>\r\n            <td>");

            
            #line 135 "..\..\GUI\Views\PrintableExtDetails.cshtml"
           Write(Model.AuthName);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n        </tr>\r\n        <tr");

WriteLiteral(" class=\"even\"");

WriteLiteral(">\r\n            <td>Register with domain and receive calls:</td>\r\n            <" +
"td>\r\n");

            
            #line 139 "..\..\GUI\Views\PrintableExtDetails.cshtml"
                 if (Model.ExtensionInfo.Enabled)
                {

            
            #line default
            #line hidden
WriteLiteral("                    <span>yes</span>\r\n");

            
            #line 142 "..\..\GUI\Views\PrintableExtDetails.cshtml"
                }
                else
                {

            
            #line default
            #line hidden
WriteLiteral("                    <span>no</span>\r\n");

            
            #line 145 "..\..\GUI\Views\PrintableExtDetails.cshtml"
                }

            
            #line default
            #line hidden
WriteLiteral("\r\n            </td>\r\n        </tr>\r\n        <tr");

WriteLiteral(" class=\"odd\"");

WriteLiteral(">\r\n            <td>Last known IP address:</td>\r\n            <td>\r\n");

            
            #line 151 "..\..\GUI\Views\PrintableExtDetails.cshtml"
                 if (string.IsNullOrEmpty(Model.ExtensionInfo.LastIPAddress))
                {

            
            #line default
            #line hidden
WriteLiteral("                    <span>N/A</span>\r\n");

            
            #line 154 "..\..\GUI\Views\PrintableExtDetails.cshtml"
                }
                else
                {

            
            #line default
            #line hidden
WriteLiteral("                    <span>");

            
            #line 156 "..\..\GUI\Views\PrintableExtDetails.cshtml"
                     Write(Model.ExtensionInfo.LastIPAddress);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n");

            
            #line 157 "..\..\GUI\Views\PrintableExtDetails.cshtml"
                }

            
            #line default
            #line hidden
WriteLiteral("\r\n            </td>\r\n        </tr>\r\n    </table>\r\n\r\n    <table");

WriteLiteral(" class=\"SIPdetails\"");

WriteLiteral(" id=\"detail-table-1\"");

WriteLiteral(" style=\"width: 440px; height: 270px\"");

WriteLiteral(">\r\n        <tr");

WriteLiteral(" class=\"thRow\"");

WriteLiteral(">\r\n            <td");

WriteLiteral(" colspan=\"2\"");

WriteLiteral(">Optional Connection Details</td>\r\n        </tr>\r\n        <tr");

WriteLiteral(" class=\"even\"");

WriteLiteral(">\r\n            <td>Domain server address:</td>\r\n            <td>");

            
            #line 170 "..\..\GUI\Views\PrintableExtDetails.cshtml"
           Write(Model.ServerAddress);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n        </tr>\r\n        <tr");

WriteLiteral(" class=\"odd\"");

WriteLiteral(">\r\n            <td>Domain server port:</td>\r\n            <td>");

            
            #line 174 "..\..\GUI\Views\PrintableExtDetails.cshtml"
           Write(listenedPorts.Port);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n        </tr>\r\n        <tr");

WriteLiteral(" class=\"even\"");

WriteLiteral(">\r\n            <td>Proxy server address:</td>\r\n            <td>");

            
            #line 178 "..\..\GUI\Views\PrintableExtDetails.cshtml"
           Write(Model.ServerAddress);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n        </tr>\r\n        <tr");

WriteLiteral(" class=\"odd\"");

WriteLiteral(">\r\n            <td>Proxy server port:</td>\r\n            <td>");

            
            #line 182 "..\..\GUI\Views\PrintableExtDetails.cshtml"
           Write(listenedPorts.Port);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n        </tr>\r\n        <tr");

WriteLiteral(" class=\"even\"");

WriteLiteral(">\r\n            <td>Registration server address:</td>\r\n            <td>");

            
            #line 186 "..\..\GUI\Views\PrintableExtDetails.cshtml"
           Write(Model.ServerAddress);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n        </tr>\r\n        <tr");

WriteLiteral(" class=\"odd\"");

WriteLiteral(">\r\n            <td>Registration server port:</td>\r\n            <td>");

            
            #line 190 "..\..\GUI\Views\PrintableExtDetails.cshtml"
           Write(listenedPorts.Port);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n        </tr>\r\n        <tr");

WriteLiteral(" class=\"even\"");

WriteLiteral(">\r\n            <td>Registration refresh time:</td>\r\n            <td>180 sec" +
"</td>\r\n        </tr>\r\n        <tr");

WriteLiteral(" class=\"odd\"");

WriteLiteral(">\r\n            <td>Signaling protocol:</td>\r\n            <td>Sip</td>\r\n     " +
"   </tr>\r\n        <tr");

WriteLiteral(" class=\"even\"");

WriteLiteral(">\r\n            <td>Transport protocol:</td>\r\n            <td>");

            
            #line 198 "..\..\GUI\Views\PrintableExtDetails.cshtml"
           Write(listenedPorts.TransportType);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n        </tr>\r\n    </table>\r\n\r\n    <div");

WriteLiteral(" class=\"clearDiv\"");

WriteLiteral("></div>\r\n    <br />\r\n\r\n    <table");

WriteLiteral(" class=\"SIPdetailsLeftFloated\"");

WriteLiteral(" id=\"detail-table-2\"");

WriteLiteral(" style=\"width: 440px; height: 166px\"");

WriteLiteral(">\r\n        <tr");

WriteLiteral(" class=\"thRow\"");

WriteLiteral(">\r\n            <td");

WriteLiteral(" colspan=\"2\"");

WriteLiteral(">Optional parameters for firewall</td>\r\n        </tr>\r\n        <tr");

WriteLiteral(" class=\"even\"");

WriteLiteral(">\r\n            <td>STUN enabled:</td>\r\n            <td>\r\n");

            
            #line 216 "..\..\GUI\Views\PrintableExtDetails.cshtml"
                 if (Model.PbxPreferences.NAT_TraversalEnable)
                {

            
            #line default
            #line hidden
WriteLiteral("                    <span>yes</span>\r\n");

            
            #line 218 "..\..\GUI\Views\PrintableExtDetails.cshtml"
                }
                else
                {

            
            #line default
            #line hidden
WriteLiteral("                    <span>no</span>\r\n");

            
            #line 220 "..\..\GUI\Views\PrintableExtDetails.cshtml"
                }

            
            #line default
            #line hidden
WriteLiteral("\r\n            </td>\r\n        </tr>\r\n        <tr");

WriteLiteral(" class=\"odd\"");

WriteLiteral(">\r\n            <td>STUN server</td>\r\n            <td>");

            
            #line 224 "..\..\GUI\Views\PrintableExtDetails.cshtml"
           Write(Model.PbxPreferences.NAT_StunServerAddress);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n        </tr>\r\n        <tr");

WriteLiteral(" class=\"even\"");

WriteLiteral(">\r\n            <td>STUN server port:</td>\r\n            <td>3478</td>\r\n        <" +
"/tr>\r\n        <tr");

WriteLiteral(" class=\"odd\"");

WriteLiteral(">\r\n            <td>STUN refresh time:</td>\r\n            <td>240 sec</td>\r\n     " +
"   </tr>\r\n        <tr");

WriteLiteral(" class=\"even\"");

WriteLiteral(">\r\n            <td>NAT refresh time:</td>\r\n            <td>20 sec</td>\r\n     " +
"   </tr>\r\n    </table>\r\n\r\n    <table");

WriteLiteral(" class=\"SIPdetails\"");

WriteLiteral(" id=\"detail-table-3\"");

WriteLiteral(" style=\"width: 440px; height: 166px\"");

WriteLiteral(">\r\n        <tr");

WriteLiteral(" class=\"thRow\"");

WriteLiteral(">\r\n            <td");

WriteLiteral(" colspan=\"2\"");

WriteLiteral(">Optional parameters for outbound proxy</td>\r\n        </tr>\r\n        <tr");

WriteLiteral(" class=\"even\"");

WriteLiteral(">\r\n            <td>Outbound proxy mode:</td>\r\n            <td>Automatic</td>\r\n   " +
"     </tr>\r\n        <tr");

WriteLiteral(" class=\"odd\"");

WriteLiteral(">\r\n            <td>Outbound Proxy server address:</td>\r\n            <td>");

            
            #line 246 "..\..\GUI\Views\PrintableExtDetails.cshtml"
           Write(Model.ServerAddress);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n        </tr>\r\n        <tr");

WriteLiteral(" class=\"even\"");

WriteLiteral(">\r\n            <td>Outbound Proxy server port:</td>\r\n            <td>");

            
            #line 250 "..\..\GUI\Views\PrintableExtDetails.cshtml"
           Write(listenedPorts.Port);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n        </tr>\r\n        <tr");

WriteLiteral(" class=\"odd\"");

WriteLiteral(">\r\n            <td>Network protocol:</td>\r\n            <td>");

            
            #line 254 "..\..\GUI\Views\PrintableExtDetails.cshtml"
           Write(listenedPorts.TransportType);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n        </tr>\r\n    </table>\r\n\r\n    <div");

WriteLiteral(" class=\"clearDiv\"");

WriteLiteral("></div>\r\n    <br />\r\n\r\n</div>\r\n");

        }
        #pragma warning restore 1591
    }
}
