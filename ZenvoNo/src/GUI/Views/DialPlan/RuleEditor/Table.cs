#pragma warning disable 1591

namespace ZenvoNo.GUI.Views.DialPlan.RuleEditor
{
    #line 2 "..\..\GUI\Views\DialPlan\RuleEditor\Table.cshtml"
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    
    #line 3 "..\..\GUI\Views\DialPlan\RuleEditor\Table.cshtml"
    using VeltaBex.Config.DialPlan;
    
    #line default
    #line hidden
    using VeltaBex.GUI;
    
    #line 4 "..\..\GUI\Views\DialPlan\RuleEditor\Table.cshtml"
    using VeltaBex.GUI.Dialplan;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/DialPlan/RuleEditor/Table.cshtml")]
    public class Table : System.Web.Mvc.WebViewPage<VeltaBex.GUI.Dialplan.RuleEditorModel>
    {
        public Table()
        {
        }
        public override void Execute()
        {
            WriteLiteral("\r\n");
            
            #line 2 "..\..\GUI\Views\DialPlan\RuleEditor\Table.cshtml"
  

    #line default
    #line hidden
            
            #line 3 "..\..\GUI\Views\DialPlan\RuleEditor\Table.cshtml"
  
    string crDescr = (Model.FilterType == RuleFilterType.NotAnsweredCalls) ? ("Previously Dialed") : ("Source");

    #line default
    #line hidden
            WriteLiteral("\r\n\r\n<table");
            
            #line 7 "..\..\GUI\Views\DialPlan\RuleEditor\Table.cshtml"
               WriteLiteral(" id=\"dialPlanTable\"");
            
            #line default
            #line hidden
            
            #line 7 "..\..\GUI\Views\DialPlan\RuleEditor\Table.cshtml"
                                                    WriteLiteral(" class=\"dialPlanTable\"");
            
            #line default
            #line hidden
            WriteLiteral(">\r\n    <tbody>\r\n        <tr");
            
            #line 9 "..\..\GUI\Views\DialPlan\RuleEditor\Table.cshtml"
          WriteLiteral(" class=\"thRow\"");
            
            #line default
            #line hidden
            WriteLiteral(">\r\n            <th");
            
            #line 10 "..\..\GUI\Views\DialPlan\RuleEditor\Table.cshtml"
           WriteLiteral(" class=\"source\"");
            
            #line default
            #line hidden
            WriteLiteral(">");
            
            #line 10 "..\..\GUI\Views\DialPlan\RuleEditor\Table.cshtml"
                                      Write(crDescr);
            
            #line default
            #line hidden
            WriteLiteral("</th>\r\n            <th");
            
            #line 11 "..\..\GUI\Views\DialPlan\RuleEditor\Table.cshtml"
               WriteLiteral(" class=\"condition\"");
            
            #line default
            #line hidden
            WriteLiteral(">Conditions</th>\r\n            <th");
            
            #line 12 "..\..\GUI\Views\DialPlan\RuleEditor\Table.cshtml"
               WriteLiteral(" class=\"destination\"");
            
            #line default
            #line hidden
            WriteLiteral(">Destination</th>\r\n            <th");
            
            #line 13 "..\..\GUI\Views\DialPlan\RuleEditor\Table.cshtml"
               WriteLiteral(" class=\"description\"");
            
            #line default
            #line hidden
            WriteLiteral(">Other</th>\r\n        </tr>\r\n");
            WriteLiteral("        ");
            
            #line 15 "..\..\GUI\Views\DialPlan\RuleEditor\Table.cshtml"
       Write(Html.Partial(DialplanViewConfig.BaseDir + "RuleEditor/Row.cshtml", Model));
            
            #line default
            #line hidden
            WriteLiteral("\r\n    </tbody>\r\n</table>");
        }
    }
}
#pragma warning restore 1591
