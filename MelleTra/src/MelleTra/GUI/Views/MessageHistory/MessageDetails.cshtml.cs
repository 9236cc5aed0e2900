#pragma warning disable 1591

namespace MelleTra.GUI.Views.MessageHistory
{
    #line hidden
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using EltaTor;
    using VeltaBex;
    using System.Web.SessionState;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/MessageHistory/MessageDetails.cshtml")]
    public class MessageDetails : System.Web.Mvc.WebViewPage<VeltaBex.Message.MongoDBMessage>
    {
        public MessageDetails()
        {
        }
        public override void Execute()
        {
            
            #line 1 "MessageDetails.cshtml"
  
    var brush = string.IsNullOrEmpty(Model.Subject) ? "even" : "odd";


            
            #line default
            #line hidden
WriteLiteral("<link");

WriteLiteral(" href=\"/DllResources/ZenvoNo/GUI/Content/sipdetails.css\"");

WriteLiteral(" rel=\"stylesheet\"");

WriteLiteral(" type=\"text/css\"");

WriteLiteral(" />\r\n<link");

WriteLiteral(" href=\"/DllResources/ZenvoNo/GUI/Content/acldetails.css\"");

WriteLiteral(" rel=\"stylesheet\"");

WriteLiteral(" type=\"text/css\"");

WriteLiteral(" />\r\n\r\n");




WriteLiteral("\r\n\r\n<div");

WriteLiteral(" class=\"hidden\"");

WriteLiteral(">\r\n    <span");

WriteLiteral(" id=\"titleBarInfo\"");

WriteLiteral(">Creation time: ");

            
            #line 12 "MessageDetails.cshtml"
                             Write(Model.Date);

            
            #line default
            #line hidden
WriteLiteral("; Message ID: ");

            
            #line 12 "MessageDetails.cshtml"
                                                        Write(Model.MessageId);

            
            #line default
            #line hidden
WriteLiteral("; Message status: ");

            
            #line 12 "MessageDetails.cshtml"
                                                                              Write(Model.MessageStatus);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n</div>\r\n\r\n<div");

WriteLiteral(" id=\"messageDetails-info\"");

WriteLiteral(">\r\n    <p><b>Message details:</b></p>\r\n    <table");

WriteLiteral(" class=\"SIPdetails\"");

WriteLiteral(" style=\"width: 100%; overflow: auto\"");

WriteLiteral(">\r\n        <tr");

WriteLiteral(" class=\"odd\"");

WriteLiteral(">\r\n            <td>Source:</td>\r\n            <td>");

            
            #line 18 "MessageDetails.cshtml"
           Write(Model.Owner);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n        </tr>\r\n        <tr");

WriteLiteral(" class=\"even\"");

WriteLiteral(">\r\n            <td>Sender:</td>\r\n            <td>");

            
            #line 22 "MessageDetails.cshtml"
           Write(Model.From);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n        </tr>\r\n        <tr");

WriteLiteral(" class=\"odd\"");

WriteLiteral(">\r\n            <td>Recipient:</td>\r\n            <td>");

            
            #line 26 "MessageDetails.cshtml"
           Write(Model.To);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n        </tr>\r\n");

            
            #line 28 "MessageDetails.cshtml"
         if (!string.IsNullOrEmpty(Model.Subject))
        {

            
            #line default
            #line hidden
WriteLiteral("            <tr");

WriteLiteral(" class=\"even\"");

WriteLiteral(">\r\n                <td>Subject</td>\r\n                <td>");

            
            #line 31 "MessageDetails.cshtml"
               Write(Model.Subject);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n            </tr>\r\n");

            
            #line 33 "MessageDetails.cshtml"
        }

            
            #line default
            #line hidden
WriteLiteral("        <tr");

WriteAttribute("class", Tuple.Create(" class=\"", 1203), Tuple.Create("\"", 1229)
           
            #line 34 "MessageDetails.cshtml"
, Tuple.Create(Tuple.Create("", 1211), Tuple.Create<System.Object, System.Int32>(brush
            
            #line default
            #line hidden
, 1211), false)
);

WriteLiteral(">\r\n            <td>Message Type:</td>\r\n            <td>");

            
            #line 36 "MessageDetails.cshtml"
           Write(Model.MessageType);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n        </tr>\r\n    </table>\r\n    \r\n    <div");

WriteLiteral(" style=\"margin: 0px !important\"");

WriteLiteral(">\r\n        <p><b>Message History:</b></p>\r\n        <table");

WriteLiteral(" class=\"SIPdetails\"");

WriteLiteral(" style=\"width: 100%; overflow: auto\"");

WriteLiteral(">\r\n");

            
            #line 43 "MessageDetails.cshtml"
             for (var i = 0; i < Model.MessageHistory.Count; i++)
            {
                var z = i % 2 == 0 ? "even" : "odd";

            
            #line default
            #line hidden
WriteLiteral("                <tr");

WriteAttribute("class", Tuple.Create(" class=\"", 1661), Tuple.Create("\"", 1677)
               
            #line 45 "MessageDetails.cshtml"
    , Tuple.Create(Tuple.Create("", 1669), Tuple.Create<System.Object, System.Int32>(z
            
            #line default
            #line hidden
, 1669), false)
);

WriteLiteral(">\r\n                    <td>");

            
            #line 46 "MessageDetails.cshtml"
                   Write(Model.MessageHistory[i].ToString());

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                </tr>\r\n");

            
            #line 48 "MessageDetails.cshtml"
            }

            
            #line default
            #line hidden
WriteLiteral("        </table>\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" style=\"margin: 0px !important\"");

WriteLiteral(">\r\n        <p><b>Message Content:</b></p>\r\n        <div");

WriteLiteral(" style=\"overflow: auto; width: 100%;height: 150px;background: white;border: 1px sol" +
"id gray\"");

WriteLiteral(">\r\n            <pre");

WriteLiteral(" id=\"messageDetails-content\"");

WriteLiteral(" style=\"word-wrap: break-word;\"");

WriteLiteral(">");

            
            #line 54 "MessageDetails.cshtml"
                                                                                                       Write(Model.MessageText);

            
            #line default
            #line hidden
WriteLiteral("</pre>\r\n        </div>\r\n    </div>\r\n\r\n");

            
            #line 57 "MessageDetails.cshtml"
      if (Model.Attachments != null && Model.Attachments.Count != 0)
    {
        
            
            #line default
            #line hidden
WriteLiteral("        <div");

WriteLiteral(" id=\"attachmentsDiv\"");

WriteLiteral(">\r\n            <p><b>Attachments:</b></p>\r\n            <table");

WriteLiteral(" class=\"SIPdetails\"");

WriteLiteral(" style=\"width: 100%; overflow: auto\"");

WriteLiteral(">\r\n                <tr");

WriteLiteral(" class=\"even\"");

WriteLiteral(">\r\n                    <td>Attachments:</td>\r\n                    <td>\r\n");

            
            #line 63 "MessageDetails.cshtml"
                         foreach (string a in Model.Attachments)
                        {
                            if (File.Exists(a))
                            {
                                var filename = Path.GetFileName(a);

            
            #line default
            #line hidden
WriteLiteral("                            <span>\r\n                                <a");

WriteAttribute("href", Tuple.Create(" href=\"", 2887), Tuple.Create("\"", 2942)
, Tuple.Create(Tuple.Create("", 2894), Tuple.Create("/MessageHistory/GetAttachment?fileName=", 2894), true)
                                   
            #line 68 "MessageDetails.cshtml"
  , Tuple.Create(Tuple.Create("", 2933), Tuple.Create<System.Object, System.Int32>(filename
            
            #line default
            #line hidden
, 2933), false)
);

WriteLiteral(">");

            
            #line 68 "MessageDetails.cshtml"
                                                                                                   Write(filename);

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n                            </span>\r\n");

WriteLiteral("                            <br />\r\n");

            
            #line 71 "MessageDetails.cshtml"
                            }
                        }

            
            #line default
            #line hidden
WriteLiteral("                    </td>\r\n                </tr>\r\n            </table>\r\n        </div>\r\n");

            
            #line 77 "MessageDetails.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n");

        }
    }
}
#pragma warning restore 1591
