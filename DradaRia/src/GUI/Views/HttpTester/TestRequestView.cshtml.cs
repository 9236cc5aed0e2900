namespace DradaRia.GUI.Views.HttpTester
{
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
    using DradaRia.GUI.Model;
    
    #line 1 "..\..\..\GUI\Views\HttpTester\TestRequestView.cshtml"
    
    #line default
    #line hidden
    
    #line 2 "..\..\..\GUI\Views\HttpTester\TestRequestView.cshtml"
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "1.5.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/HttpTester/TestRequestView.cshtml")]
    public partial class TestRequestView : System.Web.Mvc.WebViewPage<TestRequestModel>
    {
#line hidden
        public TestRequestView()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\nRequest sent:\r\n<div style=\"margin-left: 50px; word-wrap: break-word\">\r\n    <pre>\r\n");
            
            #line 5 "..\..\..\GUI\Views\HttpTester\TestRequestView.cshtml"
   Write(Model.Request);
            
            #line default
            #line hidden
WriteLiteral("\r\n    </pre>\r\n</div>\r\nResponse received:\r\n");
            
            #line 8 "..\..\..\GUI\Views\HttpTester\TestRequestView.cshtml"
    
    var color = Model.Response.Contains("<Code>200</Code>") ? "green" : "red";

            
            #line default
            #line hidden
WriteLiteral("    <div style=\"margin-left: 50px; word-wrap: break-word; color: ");
            
            #line 10 "..\..\..\GUI\Views\HttpTester\TestRequestView.cshtml"
                                                                         Write(color);
            
            #line default
            #line hidden
WriteLiteral("\">\r\n    <pre>\r\n");
            
            #line 12 "..\..\..\GUI\Views\HttpTester\TestRequestView.cshtml"
   Write(Model.Response);
            
            #line default
            #line hidden
WriteLiteral("\r\n    </pre>\r\n</div>\r\n\r\n");
        }
    }
}
#pragma warning restore 1591
