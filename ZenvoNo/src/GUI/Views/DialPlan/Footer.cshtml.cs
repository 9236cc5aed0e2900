namespace ZenvoNo.GUI.Views.DialPlan
{
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    
    
    using System.CodeDom.Compiler;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "1.5.4.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/DialPlan/Footer.cshtml")]
    public class Footer : System.Web.Mvc.WebViewPage<VeltaBex.GUI.Dialplan.DialplanModel>
    {
        public Footer()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

 
			String extensionDivClass = String.IsNullOrEmpty(Model.ExtensionID) ? String.Empty : "EntityContentDiv";
			
            

WriteLiteral("\r\n<div class=\"bottomButtonsWrapper\">\r\n    <div class=\"bottomButtons\" id=\"dialPlanBot" +
"tomAddButton\" onclick=\"DialplanTable.addNewRule(\'");

            
            #line 11 "..\..\GUI\Views\DialPlan\Footer.cshtml"
                                                          Write(extensionDivClass);

            
            #line default
            #line hidden
WriteLiteral("\')\">\r\n        <div class=\"midPurpleBTN shadow\">Add rule</div>\r\n    </div>\r\n    <di" +
"v class=\"bottomButtons\" id=\"dialPlanDeleteButton\" onclick=\"DialplanTable.deleteSe" +
"lected();\">\r\n        <div class=\"midPurpleBTN shadow\">Delete</div>\r\n    </div>    \r\n " +
"   <div class=\"bottomButtons hidden\" id=\"dialPlanSaveButton\" onclick=\"DialplanTabl" +
"e.saveRules();\">\r\n        <div class=\"midPurpleBTN shadow\">Save</div>\r\n    </div>\r" +
"\n</div>");
        }
    }
}
#pragma warning restore 1591
