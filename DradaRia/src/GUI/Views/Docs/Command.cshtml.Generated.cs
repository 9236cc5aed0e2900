#pragma warning disable 1591

namespace DradaRia.GUI.Views.Docs {
    #line hidden
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 4 "..\..\GUI\Views\Docs\Command.cshtml"
    using System.Web.Mvc.Razor;
    
    #line default
    #line hidden
    
    #line 2 "..\..\GUI\Views\Docs\Command.cshtml"
    using VeltaBex.GartaTor;
    
    #line default
    #line hidden
    using System.Web.Mvc.Html;
    using System.Web.WebPages;
    
    #line 3 "..\..\GUI\Views\Docs\Command.cshtml"
    using EltaTor;
    
    #line default
    #line hidden
    
    #line 1 "..\..\GUI\Views\Docs\Command.cshtml"
    using System.Runtime.CompilerServices;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "1.5.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/Docs/Command.cshtml")]
    public class Command : System.Web.Mvc.WebViewPage<DradaRia.GUI.Model.DocsModel> {
        
#line 7 "..\..\GUI\Views\Docs\Command.cshtml"
    
#line default
#line hidden
        
        #line 8 "..\..\GUI\Views\Docs\Command.cshtml"
  
    public HelperResult printCommand(CommandInfo c)
    {
        return new HelperResult(__razor_helper_writer => {

        
        #line default
        #line hidden
WriteLiteralTo(__razor_helper_writer, "    <h2>");

            
            #line 11 "..\..\GUI\Views\Docs\Command.cshtml"
   WriteTo(__razor_helper_writer, c.Name);

            
            #line default
            #line hidden
WriteLiteralTo(__razor_helper_writer, " command</h2>\r\n");

WriteLiteralTo(__razor_helper_writer, "    <p>");

            
            #line 12 "..\..\GUI\Views\Docs\Command.cshtml"
  WriteTo(__razor_helper_writer, c.Description);

            
            #line default
            #line hidden
WriteLiteralTo(__razor_helper_writer, "</p>\r\n");

WriteLiteralTo(__razor_helper_writer, "    <h4>Send format:</h4>\r\n");

WriteLiteralTo(__razor_helper_writer, "    <ul>\r\n");

            
            #line 15 "..\..\GUI\Views\Docs\Command.cshtml"
           if (c.RequestSupported)
            {

            
            #line default
            #line hidden
WriteLiteralTo(__razor_helper_writer, "            <li>HTTP request</li>    \r\n");

            
            #line 18 "..\..\GUI\Views\Docs\Command.cshtml"
            }
            
            #line default
            #line hidden
            
            #line 19 "..\..\GUI\Views\Docs\Command.cshtml"
           if (c.ResponseSupported)
            {

            
            #line default
            #line hidden
WriteLiteralTo(__razor_helper_writer, "            <li>GARTATOR response commands to ");

            
            #line 21 "..\..\GUI\Views\Docs\Command.cshtml"
                                                      WriteTo(__razor_helper_writer, c.Category);

            
            #line default
            #line hidden
WriteLiteralTo(__razor_helper_writer, " notifications: \r\n");

            
            #line 22 "..\..\GUI\Views\Docs\Command.cshtml"
                 for (int i = 0; i != Model.Notifications.Count; i++)
                {
                    var notification = Model.Notifications.ElementAt(i);

            
            #line default
            #line hidden
WriteLiteralTo(__razor_helper_writer, "                <a href=\"/HTTPAPIDocs/ShowNotification?name=");

            
            #line 25 "..\..\GUI\Views\Docs\Command.cshtml"
                                                                   WriteTo(__razor_helper_writer, notification.Name);

            
            #line default
            #line hidden
WriteLiteralTo(__razor_helper_writer, "&category=");

            
            #line 25 "..\..\GUI\Views\Docs\Command.cshtml"
                                                                                            WriteTo(__razor_helper_writer, notification.Category);

            
            #line default
            #line hidden
WriteLiteralTo(__razor_helper_writer, "\">");

            
            #line 25 "..\..\GUI\Views\Docs\Command.cshtml"
                                                                                                                           WriteTo(__razor_helper_writer, notification.Name);

            
            #line default
            #line hidden
WriteLiteralTo(__razor_helper_writer, "</a>\r\n");

            
            #line 26 "..\..\GUI\Views\Docs\Command.cshtml"
                     if (i != Model.Notifications.Count - 1) {

            
            #line default
            #line hidden
WriteLiteralTo(__razor_helper_writer, "                    <span>, </span>\r\n");

            
            #line 28 "..\..\GUI\Views\Docs\Command.cshtml"
                     }
                }
                
            
            #line default
            #line hidden
WriteLiteralTo(__razor_helper_writer, "        </li>\r\n");

            
            #line 30 "..\..\GUI\Views\Docs\Command.cshtml"
            }                
            
            
            #line default
            #line hidden
WriteLiteralTo(__razor_helper_writer, "        \r\n    </ul>\r\n");

            
            #line 33 "..\..\GUI\Views\Docs\Command.cshtml"
     if (c.CommandParams.Count == 0)
    {

            
            #line default
            #line hidden
WriteLiteralTo(__razor_helper_writer, "    <h4>No parameters</h4>\r\n");

            
            #line 35 "..\..\GUI\Views\Docs\Command.cshtml"
    }
    else
    {

            
            #line default
            #line hidden
WriteLiteralTo(__razor_helper_writer, "    <h4>Parameters:</h4>\r\n");

WriteLiteralTo(__razor_helper_writer, "    <table class=\"sample\">\r\n        <tr>\r\n            <th>Name</th>\r\n         " +
"   <th>Description</th>\r\n            <th>Example value</th>\r\n        </tr>\r\n");

            
            #line 42 "..\..\GUI\Views\Docs\Command.cshtml"
        foreach (HttpParamDescription p in c.CommandParams)
        {

            
            #line default
            #line hidden
WriteLiteralTo(__razor_helper_writer, "            <tr>\r\n                <td>");

            
            #line 45 "..\..\GUI\Views\Docs\Command.cshtml"
               WriteTo(__razor_helper_writer, p.Name);

            
            #line default
            #line hidden
            
            #line 45 "..\..\GUI\Views\Docs\Command.cshtml"
                      WriteTo(__razor_helper_writer, p.Mandatory ? "*" : "");

            
            #line default
            #line hidden
            
            #line 45 "..\..\GUI\Views\Docs\Command.cshtml"
                                          WriteTo(__razor_helper_writer, p.XmlValueParam ? "*" : "");

            
            #line default
            #line hidden
WriteLiteralTo(__razor_helper_writer, "</td>\r\n                <td>");

            
            #line 46 "..\..\GUI\Views\Docs\Command.cshtml"
               WriteTo(__razor_helper_writer, p.Description);

            
            #line default
            #line hidden
WriteLiteralTo(__razor_helper_writer, "</td>\r\n                <td>");

            
            #line 47 "..\..\GUI\Views\Docs\Command.cshtml"
               WriteTo(__razor_helper_writer, p.ExampleValue);

            
            #line default
            #line hidden
WriteLiteralTo(__razor_helper_writer, "</td>\r\n            </tr>\r\n");

            
            #line 49 "..\..\GUI\Views\Docs\Command.cshtml"
        }

            
            #line default
            #line hidden
WriteLiteralTo(__razor_helper_writer, "    </table>\r\n");

            
            #line 51 "..\..\GUI\Views\Docs\Command.cshtml"
    }

            
            #line default
            #line hidden
            
            #line 52 "..\..\GUI\Views\Docs\Command.cshtml"
     if (c.RequestSupported)
    {

            
            #line default
            #line hidden
WriteLiteralTo(__razor_helper_writer, "        <h4>Valid responses to this command:</h4>\r\n");

WriteLiteralTo(__razor_helper_writer, "        <table class=\"sample\">\r\n            <tr>\r\n                <th>Code" +
"</th>\r\n                <th>Name</th>\r\n                <th>Message</th>\r\n         " +
"   </tr>\r\n");

            
            #line 62 "..\..\GUI\Views\Docs\Command.cshtml"
            foreach (ResponseInfo r in c.Responses)
            {

            
            #line default
            #line hidden
WriteLiteralTo(__razor_helper_writer, "                <tr>\r\n                    <td>");

            
            #line 65 "..\..\GUI\Views\Docs\Command.cshtml"
                   WriteTo(__razor_helper_writer, (int)r.Code);

            
            #line default
            #line hidden
WriteLiteralTo(__razor_helper_writer, "</td>\r\n                    <td>");

            
            #line 66 "..\..\GUI\Views\Docs\Command.cshtml"
                   WriteTo(__razor_helper_writer, r.Code.ToString());

            
            #line default
            #line hidden
WriteLiteralTo(__razor_helper_writer, "</td>\r\n                    <td>");

            
            #line 67 "..\..\GUI\Views\Docs\Command.cshtml"
                   WriteTo(__razor_helper_writer, r.Message);

            
            #line default
            #line hidden
WriteLiteralTo(__razor_helper_writer, "</td>\r\n                </tr>\r\n");

            
            #line 69 "..\..\GUI\Views\Docs\Command.cshtml"
            }

            
            #line default
            #line hidden
WriteLiteralTo(__razor_helper_writer, "        </table>\r\n");

            
            #line 71 "..\..\GUI\Views\Docs\Command.cshtml"
    }

            
            #line default
            #line hidden
            
            #line 72 "..\..\GUI\Views\Docs\Command.cshtml"

        });
    }

        
        #line default
        #line hidden
        
        public Command() {
        }
        public override void Execute() {
            
            #line 6 "..\..\GUI\Views\Docs\Command.cshtml"
             
    ViewBag.Title = "HTTP API Documentation";
    Layout = null;

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("\r\n\r\n<style type=\"text/css\">\r\n    table.sample\r\n    {\r\n        border-width: 1px" +
";\r\n        border-spacing: 2px;\r\n        border-style: outset;\r\n        border-color:" +
" green;\r\n        border-collapse: collapse;\r\n        background-color: white;\r\n    }\r\n\r\n  " +
"      table.sample th\r\n        {\r\n            border-width: 1px;\r\n            padding: 3" +
"px;\r\n            border-style: inset;\r\n            border-color: gray;\r\n            ba" +
"ckground-color: white;\r\n        }\r\n\r\n        table.sample td\r\n        {\r\n            b" +
"order-width: 1px;\r\n            padding: 3px;\r\n            border-style: inset;\r\n         " +
"   border-color: gray;\r\n            background-color: white;\r\n        }\r\n</style>\r\n\r\n<div>\r\n" +
"    <h1>HTTP API Reference</h1>\r\n");

            
            #line 109 "..\..\GUI\Views\Docs\Command.cshtml"
       if (Model == null || Model.Commands.Count == 0)
       {

            
            #line default
            #line hidden
WriteLiteral("        <p>Command not found</p>\r\n");

            
            #line 112 "..\..\GUI\Views\Docs\Command.cshtml"
       }
       else
       {
          
            
            #line default
            #line hidden
            
            #line 114 "..\..\GUI\Views\Docs\Command.cshtml"
      Write(printCommand(Model.Commands.ElementAt(0)));

            
            #line default
            #line hidden
WriteLiteral("        <hr />\r\n");

WriteLiteral("        <p>\r\n            *: parameter for the command is required<br>\r\n            **" +
": parameter for the command is required, and can be provided between the command node" +
"s instead of param=\"value\" in XML format.\r\n        </p>    \r\n");

            
            #line 121 "..\..\GUI\Views\Docs\Command.cshtml"
       }

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n<br/>\r\n<a href=\"/HTTPAPIDocs/Index\">Back</a>");

        }
    }
}
#pragma warning restore 1591
