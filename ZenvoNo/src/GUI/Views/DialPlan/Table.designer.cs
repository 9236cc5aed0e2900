#pragma warning disable 1591

namespace ZenvoNo.GUI.Views.DialPlan
{
    #line 1 "..\..\GUI\Views\DialPlan\Table.cshtml"
    using System;
    
    #line default
    #line hidden
    
    #line 2 "..\..\GUI\Views\DialPlan\Table.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\GUI\Views\DialPlan\Table.cshtml"
    using System.IO;
    
    #line default
    #line hidden
    
    #line 4 "..\..\GUI\Views\DialPlan\Table.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\GUI\Views\DialPlan\Table.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 6 "..\..\GUI\Views\DialPlan\Table.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 7 "..\..\GUI\Views\DialPlan\Table.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 8 "..\..\GUI\Views\DialPlan\Table.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 9 "..\..\GUI\Views\DialPlan\Table.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    #line 10 "..\..\GUI\Views\DialPlan\Table.cshtml"
    using global::ZenvoNo;
    
    #line default
    #line hidden
    
    #line 11 "..\..\GUI\Views\DialPlan\Table.cshtml"
    using VeltaBex.GUI.Dialplan;
    
    #line default
    #line hidden
    
    #line 12 "..\..\GUI\Views\DialPlan\Table.cshtml"
    using VeltaBex.Config.DialPlan;
    
    #line default
    #line hidden
    
    #line 13 "..\..\GUI\Views\DialPlan\Table.cshtml"
    using VeltaBex.Config;
    
    #line default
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
    
    #line 2 "..\..\GUI\Views\DialPlan\Table.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\GUI\Views\DialPlan\Table.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 4 "..\..\GUI\Views\DialPlan\Table.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 5 "..\..\GUI\Views\DialPlan\Table.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 6 "..\..\GUI\Views\DialPlan\Table.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 7 "..\..\GUI\Views\DialPlan\Table.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    #line 8 "..\..\GUI\Views\DialPlan\Table.cshtml"
    
    #line default
    #line hidden
    
    #line 9 "..\..\GUI\Views\DialPlan\Table.cshtml"
    using global::ZenvoNo;
    
    #line default
    #line hidden
    
    #line 10 "..\..\GUI\Views\DialPlan\Table.cshtml"
    using VeltaBex.GUI.Dialplan;
    
    #line default
    #line hidden
    
    #line 11 "..\..\GUI\Views\DialPlan\Table.cshtml"
    using VeltaBex.Config.DialPlan;
    
    #line default
    #line hidden
    
    #line 12 "..\..\GUI\Views\DialPlan\Table.cshtml"
    using VeltaBex.Config;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/DialPlan/Table.cshtml")]
    public class Table : System.Web.Mvc.WebViewPage<VeltaBex.GUI.Dialplan.DialplanModel>
    {
        public Table()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

WriteLiteral("\r\n");

            
            #line 15 "..\..\GUI\Views\DialPlan\Table.cshtml"
  
    string sourceControlLabel = Model.RuleFilterModel.SelectedFilter == RuleFilterType.NotAnsweredCalls ? "Previously Dialed" : "Source";

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    $(document).ready(function () {\r\n        $(\"#dialPlanTable td:not(.excludeQ" +
"tip):not(.conditions)\").each(function () {\r\n            var desc = $(this).html(" +
");\r\n\r\n            if (desc.length != 0) {\r\n                $(this).qtip({\r\n   " +
"                 content: desc,\r\n                    style: { width: { min: 10" +
"0, max: 600 } },\r\n                    position: {\r\n                        targe" +
"t: \'mouse\',\r\n                        adjust: {\r\n                            x: " +
"15,\r\n                            y: 15\r\n                        }\r\n               " +
"     }\r\n                });\r\n            }\r\n        });\r\n\r\n        DialplanTabl" +
"e.addConditionsTooltip();\r\n\r\n        var ruleCount = ");

            
            #line 46 "..\..\GUI\Views\DialPlan\Table.cshtml"
           Write(Html.Raw(Json.Encode(Model.VmRules.Count)));

            
            #line default
            #line hidden
WriteLiteral(";\r\n        if (ruleCount == 0) {\r\n            $(\"#dialPlanSortButton\").hide(" +
");\r\n            $(\"#dialPlanDeleteButton\").hide();\r\n        }\r\n        else {\r\n      " +
"      $(\"#dialPlanSortButton\").show();\r\n            $(\"#dialPlanDeleteButton\").sh" +
"ow();\r\n        }\r\n    });\r\n</script>\r\n\r\n<input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" name=\"extid\"");

WriteAttribute("value", Tuple.Create(" value=\"", 1349), Tuple.Create("\"", 1375)
            
            #line 68 "..\..\GUI\Views\DialPlan\Table.cshtml"
, Tuple.Create(Tuple.Create("", 1357), Tuple.Create<System.Object, System.Int32>(Model.ExtensionID
            
            #line default
            #line hidden
, 1357), false)
);

WriteLiteral(" />\r\n");

            
            #line 69 "..\..\GUI\Views\DialPlan\Table.cshtml"
 if (Model.RuleCount == 0) 
{

            
            #line default
            #line hidden
WriteLiteral("    <p>No dial plan rules are installed matching the filter conditions above.</" +
"p>\r\n");

            
            #line 71 "..\..\GUI\Views\DialPlan\Table.cshtml"
}
else
{

            
            #line default
            #line hidden
WriteLiteral("    <select");

WriteLiteral(" class=\"hidden\"");

WriteLiteral(" id=\"ruleIDs\"");

WriteLiteral(" name=\"ruleIDs\"");

WriteLiteral(" multiple=\"multiple\"");

WriteLiteral(">\r\n        <option");

WriteLiteral(" value=\"test\"");

WriteLiteral("></option>\r\n    </select>\r\n");

WriteLiteral("    <div>\r\n        <table");

WriteLiteral(" id=\"dialPlanTable\"");

WriteLiteral(" class=\"dialPlanTable\"");

WriteLiteral(">\r\n            <tbody>\r\n                <tr");

WriteLiteral(" class=\"thRow\"");

WriteLiteral(">\r\n                    <th");

WriteLiteral(" class=\"number\"");

WriteLiteral("></th>\r\n                    <th");

WriteLiteral(" class=\"source\"");

WriteLiteral(">");

            
            #line 88 "..\..\GUI\Views\DialPlan\Table.cshtml"
                                                  Write(sourceControlLabel);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n                    <th");

WriteLiteral(" class=\"condition\"");

WriteLiteral(">Conditions</th>\r\n                    <th");

WriteLiteral(" class=\"destination\"");

WriteLiteral(">Destination</th>   \r\n                    <th");

WriteLiteral(" class=\"description\"");

WriteLiteral(">Other</th>\r\n                    <th></th>\r\n                </tr>\r\n");

            
            #line 93 "..\..\GUI\Views\DialPlan\Table.cshtml"
                for (int i = 0; i < Model.VmRules.Count; i++)
                {
                    
            
            #line default
            #line hidden
            
            #line 95 "..\..\GUI\Views\DialPlan\Table.cshtml"
               Write(Html.Partial(DialplanViewConfig.BaseDir + "TableRow.cshtml", Model.VmRules[i], 
                              new ViewDataDictionary { { "manage", Model.IsManageEnabled } }));

            
            #line default
            #line hidden
            
            #line 97 "..\..\GUI\Views\DialPlan\Table.cshtml"
                    
                }

            
            #line default
            #line hidden
WriteLiteral("            </tbody>\r\n        </table>\r\n    </div>\r\n");

            
            #line 101 "..\..\GUI\Views\DialPlan\Table.cshtml"
}

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 103 "..\..\GUI\Views\DialPlan\Table.cshtml"
Write(Html.Partial(DialplanViewConfig.BaseDir + "Footer.cshtml", Model));

            
            #line default
            #line hidden
WriteLiteral("\r\n    \r\n<div");

WriteLiteral(" class=\"clear\"");

WriteLiteral("></div>\r\n<div");

WriteLiteral(" style=\"height: 15px\"");

WriteLiteral("></div>");

        }
    }
}
#pragma warning restore 1591
