#pragma warning disable 1591

namespace ZenvoNo.GUI.Views.DialPlan
{
    #line 1 "..\..\GUI\Views\DialPlan\TableRow.cshtml"
    using System;
    
    #line default
    #line hidden
    
    #line 2 "..\..\GUI\Views\DialPlan\TableRow.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 3 "..\..\GUI\Views\DialPlan\TableRow.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 4 "..\..\GUI\Views\DialPlan\TableRow.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 5 "..\..\GUI\Views\DialPlan\TableRow.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 6 "..\..\GUI\Views\DialPlan\TableRow.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    #line 7 "..\..\GUI\Views\DialPlan\TableRow.cshtml"
    
    #line default
    #line hidden
    
    #line 8 "..\..\GUI\Views\DialPlan\TableRow.cshtml"
    using global::ZenvoNo;
    
    #line default
    #line hidden
    
    #line 9 "..\..\GUI\Views\DialPlan\TableRow.cshtml"
    using VeltaBex.GUI.Dialplan;
    
    #line default
    #line hidden
    
    #line 10 "..\..\GUI\Views\DialPlan\TableRow.cshtml"
    using VeltaBex.Config.DialPlan;
    
    #line default
    #line hidden
    
    #line 11 "..\..\GUI\Views\DialPlan\TableRow.cshtml"
    using VeltaBex.Config;
    
    #line default
    #line hidden
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
        [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
        [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/DialPlan/TableRow.cshtml")]
        public class TableRow : System.Web.Mvc.WebViewPage<VeltaBex.Config.DialPlan.VMDialplanRule>
        {
public TableRow()
        {
        }
        public override void Execute()
        {
            
            #line 14 "..\..\GUI\Views\DialPlan\TableRow.cshtml"
  
    var ruleInfo = Model.RuleInfo;
    var id = string.IsNullOrEmpty(ruleInfo.ID) ? "" : ruleInfo.ID;
    var hiddenStatus = Model.Visible ? "" : "hidden";
    var enableStatus = (!ruleInfo.RuleEnabled) ? "disabled" : "normal";
    var statusText = (!string.IsNullOrEmpty(Model.RuleInfo.Description)) ? "(" + Model.RuleInfo.Description + ")" : string.Empty;
    
    bool showEditButtons = false;
    if (ViewData.ContainsKey("manage") && ViewData["manage"] != null)
    {
      bool.TryParse(ViewData["manage"].ToString(), out showEditButtons);
    }

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<tr");

WriteLiteral(" id =\'");

            
            #line 29 "..\..\GUI\Views\DialPlan\TableRow.cshtml"
       Write(id);

            
            #line default
            #line hidden
WriteLiteral("\'");

WriteLiteral(" class=\"");

            
            #line 29 "..\..\GUI\Views\DialPlan\TableRow.cshtml"
                       Write(enableStatus);

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 29 "..\..\GUI\Views\DialPlan\TableRow.cshtml"
                                 Write(hiddenStatus);

            
            #line default
            #line hidden
WriteLiteral("\" >\r\n\r\n    <td");

WriteLiteral(" class=\"excludeQtip\"");

WriteLiteral(">\r\n");

            
            #line 32 "..\..\GUI\Views\DialPlan\TableRow.cshtml"
     if (!string.IsNullOrEmpty(ruleInfo.ID))
    {

            
            #line default
            #line hidden
WriteLiteral("            <input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" name=\"selectedForDelete\"");

WriteAttribute("value", Tuple.Create(" value=\"", 827), Tuple.Create("\"", 842)
            
            #line 34 "..\..\GUI\Views\DialPlan\TableRow.cshtml"
, Tuple.Create(Tuple.Create("", 835), Tuple.Create<System.Object, System.Int32>(id
            
            #line default
            #line hidden
, 835), false)
);

WriteLiteral(" />\r\n");

            
            #line 35 "..\..\GUI\Views\DialPlan\TableRow.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("        <span>");

            
            #line 36 "..\..\GUI\Views\DialPlan\TableRow.cshtml"
         Write(Model.RowIndex);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n    </td>\r\n   \r\n    <td");

WriteLiteral(" class=\"bold\"");

WriteAttribute("onclick", Tuple.Create(" onclick=\"", 933), Tuple.Create("\"", 979)
, Tuple.Create(Tuple.Create("", 943), Tuple.Create("DialplanTable.ruleClicked(\'", 943), true)
, 
            
            #line 38 "..\..\GUI\Views\DialPlan\TableRow.cshtml"
                                                             Tuple.Create(Tuple.Create("", 970), Tuple.Create<System.Object, System.Int32>(id
            
            #line default
            #line hidden
, 970), false)
, Tuple.Create(Tuple.Create("", 977), Tuple.Create("\')", 977), true)
);

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 39 "..\..\GUI\Views\DialPlan\TableRow.cshtml"
   Write(Html.Raw(Model.SourceDisplayText));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </td>\r\n    <td");

WriteLiteral(" class=\"conditions\"");

WriteAttribute("onclick", Tuple.Create(" onclick=\"", 1064), Tuple.Create("\"", 1110)
, Tuple.Create(Tuple.Create("", 1074), Tuple.Create("DialplanTable.ruleClicked(\'", 1074), true)
, 
            
            #line 41 "..\..\GUI\Views\DialPlan\TableRow.cshtml"
                                                                Tuple.Create(Tuple.Create("", 1101), Tuple.Create<System.Object, System.Int32>(id
            
            #line default
            #line hidden
, 1101), false)
, Tuple.Create(Tuple.Create("", 1108), Tuple.Create("\')", 1108), true)
);

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 42 "..\..\GUI\Views\DialPlan\TableRow.cshtml"
   Write(Html.Raw(Model.ConditionDisplayText));

            
            #line default
            #line hidden
WriteLiteral("                                                                   \r\n    </td" +
">\r\n    <td");

WriteLiteral(" class=\"bold\"");

WriteAttribute("onclick", Tuple.Create(" onclick=\"", 1259), Tuple.Create("\"", 1305)
, Tuple.Create(Tuple.Create("", 1269), Tuple.Create("DialplanTable.ruleClicked(\'", 1269), true)
, 
            
            #line 45 "..\..\GUI\Views\DialPlan\TableRow.cshtml"
                                                                 Tuple.Create(Tuple.Create("", 1296), Tuple.Create<System.Object, System.Int32>(id
            
            #line default
            #line hidden
, 1296), false)
, Tuple.Create(Tuple.Create("", 1303), Tuple.Create("\')", 1303), true)
);

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 46 "..\..\GUI\Views\DialPlan\TableRow.cshtml"
   Write(Html.Raw(Model.DestinationDisplayText));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </td>\r\n    <td");

WriteLiteral(" class=\"italic excludeQtip\"");

WriteAttribute("onclick", Tuple.Create(" onclick=\"", 1403), Tuple.Create("\"", 1449)
, Tuple.Create(Tuple.Create("", 1413), Tuple.Create("DialplanTable.ruleClicked(\'", 1413), true)
, 
            
            #line 48 "..\..\GUI\Views\DialPlan\TableRow.cshtml"
                                                                 Tuple.Create(Tuple.Create("", 1440), Tuple.Create<System.Object, System.Int32>(id
            
            #line default
            #line hidden
, 1440), false)
, Tuple.Create(Tuple.Create("", 1447), Tuple.Create("\')", 1447), true)
);

WriteLiteral(">\r\n        <span>Active: ");

            
            #line 49 "..\..\GUI\Views\DialPlan\TableRow.cshtml"
                  Write(Html.Raw(Model.RuleInfo.RuleEnabled));

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 49 "..\..\GUI\Views\DialPlan\TableRow.cshtml"
                                               Write(statusText);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n    </td>\r\n    <td");

WriteLiteral(" class=\"operation excludeQtip\"");

WriteLiteral(">\r\n");

            
            #line 51 "..\..\GUI\Views\DialPlan\TableRow.cshtml"
     if (showEditButtons)
    {

            
            #line default
            #line hidden
WriteLiteral("            <div");

WriteLiteral(" class=\"editRuleDiv\"");

WriteLiteral(">\r\n                <a");

WriteLiteral(" href=\"javascript:void(0)\"");

WriteAttribute("onclick", Tuple.Create(" onclick=\"", 1701), Tuple.Create("\"", 1750)
, Tuple.Create(Tuple.Create("", 1711), Tuple.Create("DialplanTable.showRuleEditor(\'", 1711), true)
, 
            
            #line 53 "..\..\GUI\Views\DialPlan\TableRow.cshtml"
                                                                         Tuple.Create(Tuple.Create("", 1741), Tuple.Create<System.Object, System.Int32>(id
            
            #line default
            #line hidden
, 1741), false)
, Tuple.Create(Tuple.Create("", 1748), Tuple.Create("\')", 1748), true)
);

WriteLiteral(">Edit</a>\r\n            </div>\r\n");

WriteLiteral("            <div");

WriteLiteral(" class=\"operationWrapper\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"left\"");

WriteLiteral("><a");

WriteLiteral(" href=\"javascript:void(0)\"");

WriteAttribute("onclick", Tuple.Create(" onclick=\"", 1888), Tuple.Create("\"", 1933)
, Tuple.Create(Tuple.Create("", 1898), Tuple.Create("DialplanTable.moveUpRule(\'", 1898), true)
, 
            
            #line 58 "..\..\GUI\Views\DialPlan\TableRow.cshtml"
                                                               Tuple.Create(Tuple.Create("", 1924), Tuple.Create<System.Object, System.Int32>(id
            
            #line default
            #line hidden
, 1924), false)
, Tuple.Create(Tuple.Create("", 1931), Tuple.Create("\')", 1931), true)
);

WriteLiteral("><img");

WriteLiteral(" src=\"/DllResources/ZenvoNo/GUI/Content/Dialplan/up_arrow.png\"");

WriteLiteral(" title=\"Move up\"");

WriteLiteral(" alt=\"[^]\"");

WriteLiteral(" /></a></div>\r\n                <div");

WriteLiteral(" class=\"left\"");

WriteLiteral("><a");

WriteLiteral(" href=\"javascript:void(0)\"");

WriteAttribute("onclick", Tuple.Create(" onclick=\"", 2108), Tuple.Create("\"", 2155)
, Tuple.Create(Tuple.Create("", 2118), Tuple.Create("DialplanTable.moveDownRule(\'", 2118), true)
, 
            
            #line 59 "..\..\GUI\Views\DialPlan\TableRow.cshtml"
                                                                 Tuple.Create(Tuple.Create("", 2146), Tuple.Create<System.Object, System.Int32>(id
            
            #line default
            #line hidden
, 2146), false)
, Tuple.Create(Tuple.Create("", 2153), Tuple.Create("\')", 2153), true)
);

WriteLiteral("><img");

WriteLiteral(" src=\"/DllResources/ZenvoNo/GUI/Content/Dialplan/down_arrow.png\"");

WriteLiteral(" title=\"Move down\"");

WriteLiteral(" alt=\"[V]\"");

WriteLiteral(" /></a></div>\r\n                <div");

WriteLiteral(" class=\"clear\"");

WriteLiteral("></div>\r\n            </div>\r\n");

            
            #line 61 "..\..\GUI\Views\DialPlan\TableRow.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("    </td>\r\n</tr>\r\n");

        }
    }
}
#pragma warning restore 1591
