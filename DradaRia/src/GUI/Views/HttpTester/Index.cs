namespace DradaRia.GUI.Views.HttpTester {
    using EltaTor;
    using GarmeNia;
    using VeltaBex;
    using VeltaBex.GartaTor;
    using System;
    using System.IO;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/HttpTester/Index.cshtml")]
    public class Index : System.Web.Mvc.WebViewPage<HttpTesterModel> {
        public Index() {
        }
        public override void Execute() {
            
            #line 2 "..\..\GUI\Views\HttpTester\Index.cshtml"
            
            #line default
            #line hidden
            #line 2 "..\..\GUI\Views\HttpTester\Index.cshtml"
            ViewBag.Title = "HTTP API Tester";
            Layout = null;
            
            #line default
            #line hidden
            
            #line 3 "..\..\GUI\Views\HttpTester\Index.cshtml"
                            
                WriteLiteral("\r\n\r\n<script");

WriteLiteral(" src=\"/DllResources/DradaRia/GUI/Scripts/testerHelper.js\"");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral("></script>\r\n<link");

WriteLiteral(" rel=\"stylesheet\"");

WriteLiteral(" type=\"text/css\"");

WriteLiteral(" href=\"/DllResources/DradaRia/GUI/Content/testerCss.css\"");

WriteLiteral(" />\r\n\r\n<title>");

            
            #line 6 "..\..\GUI\Views\HttpTester\Index.cshtml"
      Write(ViewBag.Title);

            
            #line default
            #line hidden
WriteLiteral("</title>\r\n\r\n<div");

WriteLiteral(" class=\"contentMargin\"");

WriteLiteral(">\r\n<div");

WriteLiteral(" class=\"wrapper\"");

WriteLiteral(" style=\"width: 880px\"");

WriteLiteral(">\r\n    <h1>HTTP API Tester</h1>\r\n    <h4>With this HTTP API tester you can sim" +
"ulate incoming requests to initiate calls or send messages. The parameters of" +
" the chosen command must be specified in the request when using HTTP API. The" +
" response of the simulated request will be displayed in the \'Response\' sectio" +
"n after the request is sent. For calls, you can specify a response in GARTATOR to" +
" make operations with the call.</h4>\r\n    <div");

WriteLiteral(" style=\"height: 30px;\"");

WriteLiteral(">\r\n        <p");

WriteLiteral(" class=\"fieldP\"");

WriteLiteral(">\r\n            <label");

WriteLiteral(" class=\"fieldLabel\"");

WriteLiteral(">Select Command:</label>\r\n        </p>\r\n        <select");

WriteLiteral(" id=\"commandNames\"");

WriteLiteral(" onchange=\"changeParams();\"");

WriteLiteral(" class=\"textbox-150\"");

WriteLiteral(" style=\"width: 200px !important\"");

WriteLiteral(">\r\n");

            
            #line 20 "..\..\GUI\Views\HttpTester\Index.cshtml"
            
            
            #line default
            #line hidden
            
            #line 20 "..\..\GUI\Views\HttpTester\Index.cshtml"
             var commands = Model.Commands;
            var currentCategory = default(CommandCategory);
            string groupName = "--- " + currentCategory.ToString() + " ---";
            
            
            #line default
            #line hidden
WriteLiteral("                <option");

WriteAttribute("value", Tuple.Create(" value=\"", 1376), Tuple.Create("\"", 1394)

, Tuple.Create(Tuple.Create("", 1384), Tuple.Create<System.Object, System.Int32>(groupName
, 1384), false)



);

WriteLiteral(">");

            
            #line 24 "..\..\GUI\Views\HttpTester\Index.cshtml"
                                                                 Write(groupName);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n");

            
            #line 25 "..\..\GUI\Views\HttpTester\Index.cshtml"
            
            
            #line default
            #line hidden
            
            #line 25 "..\..\GUI\Views\HttpTester\Index.cshtml"
             foreach (var command in commands.Where(c => c.RequestSupported))
            {
                if (currentCategory != command.Category)
                {
                    currentCategory = command.Category;
                    groupName = "--- " + currentCategory.ToString() + " ---";
            
            
            #line default
            #line hidden
WriteLiteral("                        <option");

WriteAttribute("value", Tuple.Create(" value=\"", 1745), Tuple.Create("\"", 1763)

, Tuple.Create(Tuple.Create("", 1753), Tuple.Create<System.Object, System.Int32>(groupName
, 1753), false)



);

WriteLiteral(">");

            
            #line 33 "..\..\GUI\Views\HttpTester\Index.cshtml"
                                                                     Write(groupName);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n");

            
            #line 34 "..\..\GUI\Views\HttpTester\Index.cshtml"
                }
                if (Model.SelectedCommand == command.Name)
                {
            
            #line default
            #line hidden
WriteLiteral("                        <option");

WriteAttribute("value", Tuple.Create(" value=\"", 1924), Tuple.Create("\"", 1942)

, Tuple.Create(Tuple.Create("", 1932), Tuple.Create<System.Object, System.Int32>(command.Name
, 1932), false)



);

WriteLiteral(" selected>");

            
            #line 36 "..\..\GUI\Views\HttpTester\Index.cshtml"
                                                                Write(command.Name);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n");

            
            #line 37 "..\..\GUI\Views\HttpTester\Index.cshtml"
                }
                else
                {
            
            #line default
            #line hidden
WriteLiteral("                        <option");

WriteAttribute("value", Tuple.Create(" value=\"", 2077), Tuple.Create("\"", 2095)

, Tuple.Create(Tuple.Create("", 2085), Tuple.Create<System.Object, System.Int32>(command.Name
, 2085), false)



);

WriteLiteral(">");

            
            #line 39 "..\..\GUI\Views\HttpTester\Index.cshtml"
                                                  Write(command.Name);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n");

            
            #line 40 "..\..\GUI\Views\HttpTester\Index.cshtml"
                }
            }

            
            #line default
            #line hidden
WriteLiteral("\r\n        </select>\r\n    </div>\r\n    <div");

WriteLiteral(" id=\"tabDiv\"");

WriteLiteral(" class=\"hidden\"");

WriteLiteral(">\r\n        <ul>\r\n            <li><a");

WriteLiteral(" href=\"#HelpForm\"");

WriteLiteral(">Help</a></li>\r\n            <li><a");

WriteLiteral(" href=\"#TesterDiv\"");

WriteLiteral(">Test</a></li>\r\n        </ul>\r\n        <form");

WriteLiteral(" id=\"HelpForm\"");

WriteLiteral(" name=\"HelpForm\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 50 "..\..\GUI\Views\HttpTester\Index.cshtml"
       Write(Html.Partial("~/GUI/Views/HttpTester/Help.cshtml"));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </form>\r\n        <div");

WriteLiteral(" id=\"TesterDiv\"");

WriteLiteral(">\r\n");

            
            #line 53 "..\..\GUI\Views\HttpTester\Index.cshtml"
            
            
            #line default
            #line hidden
            
            #line 53 "..\..\GUI\Views\HttpTester\Index.cshtml"
             foreach (var command in Model.Commands)
            {
            
            #line default
            #line hidden
WriteLiteral("                <form");

WriteLiteral(" class=\"hidden apiCommandParams\"");

WriteAttribute("id", Tuple.Create(" id=\"", 2668), Tuple.Create("\"", 2700)

, Tuple.Create(Tuple.Create("", 2673), Tuple.Create<System.Object, System.Int32>(command.Name + "CommandForm"
, 2673), false)


);

WriteAttribute("name", Tuple.Create(" name=\"", 2701), Tuple.Create("\"", 2735)

, Tuple.Create(Tuple.Create("", 2708), Tuple.Create<System.Object, System.Int32>(command.Name + "CommandForm"
, 2708), false)


);

WriteLiteral(">\r\n\r\n                    <p");

WriteLiteral(" class=\"fieldP\"");

WriteLiteral(">\r\n                        <label");

WriteLiteral(" class=\"fieldLabel\"");

WriteLiteral(" for=\"paramCommand\"");

WriteLiteral(">Command<span");

WriteLiteral(" class=\"fieldSpan\"");

WriteLiteral(">*</span>:</label>\r\n                    </p>\r\n                    <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" id=\"paramCommand\"");

WriteLiteral(" class=\"textbox-300\"");

WriteLiteral(" name=\"Command\"");

WriteLiteral(" title=\"Name of the command.\"");

WriteAttribute("value", Tuple.Create(" value=\"", 3046), Tuple.Create("\"", 3063)

, Tuple.Create(Tuple.Create("", 3054), Tuple.Create<System.Object, System.Int32>(command.Name
, 3054), false)


);

WriteLiteral(" readonly=\"readonly\"");

WriteLiteral(" />\r\n                    <img");

WriteLiteral(" class=\"helperImg\"");

WriteLiteral(" src=\"/Content/_images/help.png\"");

WriteLiteral(" alt=\"Name of the command.\"");

WriteLiteral(" title=\"Name of the command.\"");

WriteLiteral(" />\r\n\r\n");

            
            #line 64 "..\..\GUI\Views\HttpTester\Index.cshtml"
                    
            
            #line default
            #line hidden
            
            #line 64 "..\..\GUI\Views\HttpTester\Index.cshtml"
                     foreach (var cp in command.CommandParams)
                    {
                        if (!(command.Name == "Call" && cp.Name == "ResponseGartaTor"))
                        {
                            
            
            #line default
            #line hidden
            
            #line 67 "..\..\GUI\Views\HttpTester\Index.cshtml"
                       if (command.Name == "Call" && cp.Name == "ErrorUrl")
                                {
            
            #line default
            #line hidden
WriteLiteral("                            <p");

WriteLiteral(" class=\"fieldP\"");

WriteLiteral(">\r\n                                <label");

WriteLiteral(" class=\"fieldLabel\"");

WriteLiteral(" for=\"paramCommand\"");

WriteLiteral(">Example OzMLs:</label>\r\n                            </p>\r\n");

WriteLiteral("                            <select");

WriteLiteral(" class=\"textbox-150\"");

WriteLiteral(" id=\"GartatorExamples\"");

WriteLiteral(" onchange=\"setExample();\"");

WriteLiteral(">\r\n                                <option");

WriteLiteral(" value=\"exampleBasic1\"");

WriteLiteral(">Basic 1</option>\r\n                                <option");

WriteLiteral(" value=\"exampleBasic2\"");

WriteLiteral(">Basic 2</option>\r\n                                <option");

WriteLiteral(" value=\"exampleBlindTransfer\"");

WriteLiteral(">Blind transfer</option>\r\n                                <option");

WriteLiteral(" value=\"exampleSendSms\"");

WriteLiteral(">Send SMS</option>\r\n                                <option");

WriteLiteral(" value=\"exampleBasicIVR\"");

WriteLiteral(">Basic IVR</option>\r\n                                <option");

WriteLiteral(" value=\"exampleAdvancedIVR\"");

WriteLiteral(">Advanced IVR</option>\r\n                            </select>\r\n");

WriteLiteral("                            <img");

WriteLiteral(" title=\"The response GARTATOR is a set of commands in XML syntax which will be executed" +
" when the call has been initated. This GARTATOR is only a simulation, on your liv" +
"e system, the script located at the URL above this field will have to give th" +
"is response to the PBX.\"");

WriteLiteral(" alt=\"The response GARTATOR is a set of commands in XML syntax which will be executed" +
" when the call has been initated. This GARTATOR is only a simulation, on your liv" +
"e system, the script located at the URL above this field will have to give th" +
"is response to the PBX.\"");

WriteLiteral(" src=\"/Content/_images/help.png\"");

WriteLiteral(" class=\"helperImg\"");

WriteLiteral(" />\r\n");

WriteLiteral("                            <p");

WriteLiteral(" class=\"fieldP\"");

WriteLiteral(">\r\n                                <label");

WriteLiteral(" class=\"fieldLabel\"");

WriteLiteral(" for=\"paramResponseXml\"");

WriteLiteral(">Response GartaTor:</label>\r\n                            </p>\r\n");

WriteLiteral("                            <textarea");

WriteLiteral(" id=\"paramResponseXml\"");

WriteLiteral(" class=\"textbox-xml\"");

WriteLiteral(" name=\"responseXml\"");

WriteLiteral("></textarea>\r\n");

WriteLiteral("                            <img");

WriteLiteral(" class=\"helperImg\"");

WriteLiteral(" src=\"/Content/_images/help.png\"");

WriteLiteral(" alt=\"The response GartaTor is a set of commands in XML syntax which will be executed" +
" when the call has been initated. This GartaTor is only a simulation, on your liv" +
"e system, the script located at the URL above this field will have to give th" +
"is response to the PBX.\"");

WriteLiteral(" title=\"The response GartaTor is a set of commands in XML syntax which will be executed" +
" when the call has been initated. This GartaTor is only a simulation, on your liv" +
"e system, the script located at the URL above this field will have to give th" +
"is response to the PBX.\"");

WriteLiteral(" />\r\n");

            
            #line 85 "..\..\GUI\Views\HttpTester\Index.cshtml"
                                }

            
            #line default
            #line hidden
WriteLiteral("                        <p");

WriteLiteral(" class=\"fieldP\"");

WriteLiteral(">\r\n");

            
            #line 87 "..\..\GUI\Views\HttpTester\Index.cshtml"
                         if (cp.Mandatory ||
                             (cp.Name == "CallId" && command.Name != "GetCallHistory"))
                        {
            
            #line default
            #line hidden
WriteLiteral("                                <label");

WriteLiteral(" class=\"fieldLabel\"");

WriteAttribute("for", Tuple.Create(" for=\"", 6303), Tuple.Create("\"", 6335)

, Tuple.Create(Tuple.Create("", 6309), Tuple.Create<System.Object, System.Int32>("param" + cp.Name
, 6309), false)


);

WriteLiteral(">");

            
            #line 89 "..\..\GUI\Views\HttpTester\Index.cshtml"
                                                                  Write(cp.Name);

            
            #line default
            #line hidden
WriteLiteral("<span");

WriteLiteral(" class=\"fieldSpan\"");

WriteLiteral(">*</span>:</label>\r\n");

            
            #line 90 "..\..\GUI\Views\HttpTester\Index.cshtml"
                        }
                        else
                        {
            
            #line default
            #line hidden
WriteLiteral("                                <label");

WriteLiteral(" class=\"fieldLabel\"");

WriteAttribute("for", Tuple.Create(" for=\"", 6581), Tuple.Create("\"", 6613)

, Tuple.Create(Tuple.Create("", 6587), Tuple.Create<System.Object, System.Int32>("param" + cp.Name
, 6587), false)


);

WriteLiteral(">");

            
            #line 93 "..\..\GUI\Views\HttpTester\Index.cshtml"
                                                                  Write(cp.Name);

            
            #line default
            #line hidden
WriteLiteral(":</label>\r\n");

            
            #line 94 "..\..\GUI\Views\HttpTester\Index.cshtml"
                        }
            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n                        </p>\r\n");

            
            #line 98 "..\..\GUI\Views\HttpTester\Index.cshtml"
                     if (cp.Name == "ApiExtension")
                        {
            
            #line default
            #line hidden
WriteLiteral("                                <select");

WriteAttribute("id", Tuple.Create(" id=\"", 6841), Tuple.Create("\"", 6872)

, Tuple.Create(Tuple.Create("", 6846), Tuple.Create<System.Object, System.Int32>("param" + cp.Name
, 6846), false)


);

WriteAttribute("name", Tuple.Create(" name=\"", 6873), Tuple.Create("\"", 6894)

, Tuple.Create(Tuple.Create("", 6880), Tuple.Create<System.Object, System.Int32>(cp.Name
, 6880), false)


);

WriteLiteral(" class=\"textbox-150\"");

WriteLiteral(">\r\n                                    <option");

WriteLiteral(" value=\"\"");

WriteLiteral(">System extension</option>\r\n");

            
            #line 101 "..\..\GUI\Views\HttpTester\Index.cshtml"
                                    
            
            #line default
            #line hidden
            
            #line 101 "..\..\GUI\Views\HttpTester\Index.cshtml"
                                     foreach (String extensionName in Model.ApiExtensions)
                                    {
            
            #line default
            #line hidden
WriteLiteral("                                        <option");

WriteAttribute("id", Tuple.Create(" id=\"", 7163), Tuple.Create("\"", 7172)

, Tuple.Create(Tuple.Create("", 7168), Tuple.Create<System.Object, System.Int32>(extensionName
, 7168), false)


);

WriteAttribute("value", Tuple.Create(" value=\"", 7173), Tuple.Create("\"", 7185)

, Tuple.Create(Tuple.Create("", 7181), Tuple.Create<System.Object, System.Int32>(extensionName
, 7181), false)


);

WriteLiteral(">");

            
            #line 102 "..\..\GUI\Views\HttpTester\Index.cshtml"
                                                 Write(extensionName);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n");

            
            #line 103 "..\..\GUI\Views\HttpTester\Index.cshtml"
                                    }
            
            #line default
            #line hidden
WriteLiteral("                                </select>\r\n");

WriteLiteral("                            <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" value=\"Add new API extension\"");

WriteLiteral(" onclick=\"window.location.href = \'/APIExtensionDetails/DetailsIndex\'\"");

WriteLiteral(" class=\"helperButton\"");

WriteLiteral(" />    \r\n");

            
            #line 106 "..\..\GUI\Views\HttpTester\Index.cshtml"
                        }
                        else if(cp.Name == "AuthXml")
                        {
            
            #line default
            #line hidden
WriteLiteral("                            <textarea");

WriteLiteral(" id=\"paramAuthxml\"");

WriteLiteral(" class=\"textbox-xml\"");

WriteLiteral(" name=\"AuthXml\"");

WriteLiteral(">");

            
            #line 108 "..\..\GUI\Views\HttpTester\Index.cshtml"
                                                                             Write(Html.Raw(cp.ExampleValue));

            
            #line default
            #line hidden
WriteLiteral("</textarea>                                \r\n");

            
            #line 109 "..\..\GUI\Views\HttpTester\Index.cshtml"
                        }
                        else if(cp.Name == "ConfigXML")
                        {
            
            #line default
            #line hidden
WriteLiteral("                            <textarea");

WriteLiteral(" id=\"paramConfigXML\"");

WriteLiteral(" class=\"textbox-xml\"");

WriteLiteral(" name=\"ConfigXML\"");

WriteLiteral("></textarea>\r\n");

            
            #line 111 "..\..\GUI\Views\HttpTester\Index.cshtml"
                        }
                        else if((cp.Name == "CallId" || cp.Name.EndsWith("CallId")) 
                                 && command.Name != "GetCallHistory")
                        {
            
            #line default
            #line hidden
WriteLiteral("                            <input");

WriteLiteral(" type=\"text\"");

WriteAttribute("id", Tuple.Create(" id=\"", 8242), Tuple.Create("\"", 8273)

, Tuple.Create(Tuple.Create("", 8247), Tuple.Create<System.Object, System.Int32>("param" + cp.Name
, 8247), false)


);

WriteLiteral(" class=\"textbox-150\"");

WriteAttribute("name", Tuple.Create(" name=\"", 8294), Tuple.Create("\"", 8315)

, Tuple.Create(Tuple.Create("", 8301), Tuple.Create<System.Object, System.Int32>(cp.Name
, 8301), false)


);

WriteAttribute("title", Tuple.Create(" title=\"", 8316), Tuple.Create("\"", 8345)

, Tuple.Create(Tuple.Create("", 8324), Tuple.Create<System.Object, System.Int32>(cp.Description
, 8324), false)


);

WriteAttribute("value", Tuple.Create(" value=\"", 8346), Tuple.Create("\"", 8376)

, Tuple.Create(Tuple.Create("", 8354), Tuple.Create<System.Object, System.Int32>(cp.ExampleValue
, 8354), false)


);

WriteLiteral(" />\r\n");

WriteLiteral("                                <div");

WriteLiteral(" style=\"float: left; margin-left: 10px; margin-top: 3px\"");

WriteLiteral(">\r\n                                    (Use the <a");

WriteLiteral(" target=\"_blank\"");

WriteLiteral(" class=\"helplink\"");

WriteLiteral(" href=\"/HTTPAPIDetails/Index?subMenu=Test&selectedCommand=ListActiveCalls\"");

WriteLiteral(">ListActiveCalls</a> command to get a valid CallID)\r\n                       " +
"         </div>\r\n");

            
            #line 115 "..\..\GUI\Views\HttpTester\Index.cshtml"
                        }
                        else if(cp.Name == "Message" && command.Name == "SendEmail")
                        {
            
            #line default
            #line hidden
WriteLiteral("                            <textarea");

WriteLiteral(" id=\"paramMessage\"");

WriteLiteral(" class=\"textbox-email\"");

WriteLiteral(" name=\"Message\"");

WriteLiteral("></textarea>                                \r\n");

            
            #line 117 "..\..\GUI\Views\HttpTester\Index.cshtml"
                        }
                        else
                        {
            
            #line default
            #line hidden
WriteLiteral("                            <input");

WriteLiteral(" type=\"text\"");

WriteAttribute("id", Tuple.Create(" id=\"", 9189), Tuple.Create("\"", 9220)

, Tuple.Create(Tuple.Create("", 9194), Tuple.Create<System.Object, System.Int32>("param" + cp.Name
, 9194), false)


);

WriteLiteral(" class=\"textbox-300\"");

WriteAttribute("name", Tuple.Create(" name=\"", 9241), Tuple.Create("\"", 9262)

, Tuple.Create(Tuple.Create("", 9248), Tuple.Create<System.Object, System.Int32>(cp.Name
, 9248), false)


);

WriteAttribute("title", Tuple.Create(" title=\"", 9263), Tuple.Create("\"", 9292)

, Tuple.Create(Tuple.Create("", 9271), Tuple.Create<System.Object, System.Int32>(cp.Description
, 9271), false)


);

WriteAttribute("value", Tuple.Create(" value=\"", 9293), Tuple.Create("\"", 9323)

, Tuple.Create(Tuple.Create("", 9301), Tuple.Create<System.Object, System.Int32>(cp.ExampleValue
, 9301), false)


);

WriteLiteral(" />\r\n");

            
            #line 120 "..\..\GUI\Views\HttpTester\Index.cshtml"
                        }
            
            #line default
            #line hidden
WriteLiteral("                        <img");

WriteLiteral(" class=\"helperImg\"");

WriteLiteral(" src=\"/Content/_images/help.png\"");

WriteAttribute("alt", Tuple.Create(" alt=\"", 9464), Tuple.Create("\"", 9491)

, Tuple.Create(Tuple.Create("", 9470), Tuple.Create<System.Object, System.Int32>(cp.Description
, 9470), false)


);

WriteAttribute("title", Tuple.Create(" title=\"", 9492), Tuple.Create("\"", 9521)

, Tuple.Create(Tuple.Create("", 9500), Tuple.Create<System.Object, System.Int32>(cp.Description
, 9500), false)


);

WriteLiteral(" />\r\n");

            
            #line 122 "..\..\GUI\Views\HttpTester\Index.cshtml"
                    }
                }
            
            #line default
            #line hidden
WriteLiteral("\r\n                    <p");

WriteLiteral(" class=\"fieldP\"");

WriteLiteral(">The fields marked with \"<span");

WriteLiteral(" class=\"fieldSpan\"");

WriteLiteral(">*</span>\" are mandatory parameters.</p>\r\n");

            
            #line 124 "..\..\GUI\Views\HttpTester\Index.cshtml"
                     if (command.Name == "ListActiveCalls")
                    {
            
            #line default
            #line hidden
WriteLiteral("                    <p");

WriteLiteral(" class=\"fieldP\"");

WriteLiteral(">\r\n                        Hint: make sure a call is in progress before you e" +
"xecute this command.\r\n                    </p>\r\n");

            
            #line 128 "..\..\GUI\Views\HttpTester\Index.cshtml"
                    }
            
            #line default
            #line hidden
WriteLiteral("                    <br>\r\n                    <p");

WriteLiteral(" class=\"fieldP\"");

WriteLiteral(">\r\n                        \r\n                        <input");

WriteLiteral(" name=\"submit\"");

WriteLiteral(" id=\"sendButton\"");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"submit\"");

WriteLiteral(" onclick=\"SendRequest()\"");

WriteLiteral(" value=\"Send request\"");

WriteLiteral(">\r\n                    </p>\r\n                </form>\r\n");

            
            #line 133 "..\..\GUI\Views\HttpTester\Index.cshtml"
            }
            
            #line default
            #line hidden
WriteLiteral("            <hr>\r\n            <p");

WriteLiteral(" class=\"responseDiv\"");

WriteLiteral(" id=\"response\"");

WriteLiteral(">\r\n            </p>\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n");

            
            #line 141 "..\..\GUI\Views\HttpTester\Index.cshtml"
Write(Html.Partial("~/GUI/Views/HttpTester/Examples.cshtml"));

            
            #line default
            #line hidden
WriteLiteral("\r\n</div>");

        }
    }
}
#pragma warning restore 1591
