namespace ZenvoNo.GUI.Views.DialPlan {
    using System;
    using System.IO.Compression;
    using System.Net.Security;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using VeltaBex.GUI.Dialplan;
    
    
    using System.CodeDom.Compiler;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/DialPlan/Header.cshtml")]
    public class Header : System.Web.Mvc.WebViewPage<VeltaBex.GUI.Dialplan.DialplanModel>
    {
        public Header()
        {
        }
        public override void Execute()
        {


WriteLiteral("<script");

WriteLiteral(" src=\"/DllResources/ZenvoNo/GUI/Scripts/dialplanTable.js\"");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral("></script>\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    StyleHelper.removeContentPadding(); \r\n</script>\r\n\r\n\r\n<div");

WriteLiteral(" class=\"dialplanTableHeader homeColumnHeader midPurpleBG\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"left\"");

WriteLiteral(">\r\n        <img");

WriteLiteral(" src=\"/DllResources/ZenvoNo/GUI/Content/Dialplan/routing.png\"");

WriteLiteral(" alt=\"\"");

WriteLiteral(" class=\"routeImg\"");

WriteLiteral(" />\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"left\"");

WriteLiteral(">\r\n        <h3>");

            
            #line 18 "..\..\GUI\Views\DialPlan\Header.cshtml"
       Write(Model.TableTitle);

            
            #line default
            #line hidden
WriteLiteral("</h3>\r\n    </div>\r\n    \r\n    <div");

WriteLiteral(" class=\"searchFieldWrapper left\"");

WriteLiteral("> \r\n");

WriteLiteral("        ");

            
            #line 22 "..\..\GUI\Views\DialPlan\Header.cshtml"
        Write(Html.Partial(VeltaBex.GUI.Dialplan.DialplanViewConfig.BaseDir + "RuleFilterSelection.cshtml", Model.RuleFilterModel));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </div>\r\n    \r\n    <div");

WriteLiteral(" id=\"dialPlanResult\"");

WriteLiteral(" class=\"dialPlanResult\"");

WriteLiteral("></div>\r\n    \r\n    \r\n    <div");

WriteLiteral(" class=\"right\"");

WriteLiteral(">\r\n");

            
            #line 27 "..\..\GUI\Views\DialPlan\Header.cshtml"
 		if(Model.DisplayEditButton) { 
            
            #line default
            #line hidden
WriteLiteral("            <div");

WriteLiteral(" class=\"right\"");

WriteLiteral(" id=\"dialPlanSortButton\"");

WriteLiteral(" onclick=\"location.href=\'/Dialplan/\'\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"midPurpleBTN shadow\"");

WriteLiteral(">Edit dial plan</div>\r\n            </div>\r\n");

            
            #line 30 "..\..\GUI\Views\DialPlan\Header.cshtml"
        }
            
            #line default
            #line hidden
WriteLiteral("        \r\n");

            
            #line 32 "..\..\GUI\Views\DialPlan\Header.cshtml"
 		if(Model.DisplayAddNewButton) {
			String extensionDivClass = String.IsNullOrEmpty(Model.ExtensionID) ? String.Empty : "EntityContentDiv";
			
            
            #line default
            #line hidden
WriteLiteral("            <div");

WriteLiteral(" class=\"right\"");

WriteAttribute("onclick", Tuple.Create(" onclick=\"", 1321), Tuple.Create("\"", 1372)
, Tuple.Create(Tuple.Create("", 1331), Tuple.Create("DialplanTable.addNewRule(\'", 1331), true)
, Tuple.Create(Tuple.Create("", 1357), Tuple.Create<System.Object, System.Int32>(extensionDivClass
, 1357), false)
, Tuple.Create(Tuple.Create("", 1369), Tuple.Create("\');", 1369), true)
);
WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"midPurpleBTN shadow\"");

WriteLiteral(">Add rule</div>\r\n            </div>\r\n");

            
            #line 37 "..\..\GUI\Views\DialPlan\Header.cshtml"
        }
            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 39 "..\..\GUI\Views\DialPlan\Header.cshtml"
 		if(Model.IsManageEnabled) {
            
            #line default
            #line hidden
WriteLiteral("            <div");

WriteLiteral(" class=\"right\"");

WriteLiteral(" id=\"dialPlanSortButton\"");

WriteLiteral(" onclick=\"DialplanTable.beginSortRules()\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"midPurpleBTN shadow\"");

WriteLiteral(">Change execution order</div>\r\n            </div>\r\n");

WriteLiteral("            <div");

WriteLiteral(" class=\"right\"");

WriteLiteral(" id=\"dialPlanCancelSortButton\"");

WriteLiteral(" onclick=\"DialplanTable.cancelSortRules()\"");

WriteLiteral(" style=\"display: none\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"midPurpleBTN shadow\"");

WriteLiteral(">Cancel ordering</div>\r\n            </div>\r\n");

            
            #line 48 "..\..\GUI\Views\DialPlan\Header.cshtml"
        }
            
            #line default
            #line hidden
WriteLiteral("    </div>\r\n    <div");

WriteLiteral(" class=\"clear\"");

WriteLiteral("></div>\r\n     \r\n</div>");
        }
    }
}
#pragma warning restore 1591
