namespace ZenvoNo.GUI.Views.DialPlan.RuleEditor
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
    using System.Xml.Linq;
    
    #line 3 "..\..\GUI\Views\DialPlan\RuleEditor\Row.cshtml"
    using VeltaBex.GUI.Dialplan;
    
    #line default
    #line hidden
    
    #line 2 "..\..\GUI\Views\DialPlan\RuleEditor\Row.cshtml"
    using EltaTor;
    
    #line default
    #line hidden
    
    #line 1 "..\..\GUI\Views\DialPlan\RuleEditor\Row.cshtml"
    using PBXUtil;
    
    #line default
    #line hidden
    
    #line 4 "..\..\GUI\Views\DialPlan\RuleEditor\Row.cshtml"
    using VoIPSDK.Models;
    
    #line default
    #line hidden
    
    #line 5 "..\..\GUI\Views\DialPlan\RuleEditor\Row.cshtml"
    using VoIPSDK.Models.ClientConfig;
    
    #line default
    #line hidden
    
    #line 7 "..\..\GUI\Views\DialPlan\RuleEditor\Row.cshtml"
    
    #line default
    #line hidden
    
    using System.Data;
    using System.Data.Linq;
    using System.Linq.Expressions;
    using System.Net.Mail;
    using System.Security.Principal;
    using System.Web.Configuration;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/DialPlan/RuleEditor/Row.cshtml")]
    public class Row : System.Web.Mvc.WebViewPage<VeltaBex.GUI.Dialplan.RuleEditorModel>
    {
        public Row()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 9 "..\..\GUI\Views\DialPlan\RuleEditor\Row.cshtml"
  
    var isNew = Model.InlineEdit ? 1 : 0;
    var isAjaxRequest =  Request.IsAjaxRequestEx() ? "true" : "false";
    var checkIfChecked = Model.RuleEnabled ? "checked='checked'" : string.Empty;
	var deleteRuleButtonShow = string.IsNullOrEmpty(Model.ID) ? "hidden" : "";

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<tr");

WriteLiteral(" class=\"editInputRow mainTr edit\"");

WriteAttribute("id", Tuple.Create(" id=\"", 478), Tuple.Create("\"", 503)
, Tuple.Create(Tuple.Create("", 483), Tuple.Create("ruleEditor_", 483), true)
, Tuple.Create(Tuple.Create("", 494), Tuple.Create<System.Object, System.Int32>(Model.ID
, 494), false)
);

WriteLiteral(">\r\n");

           
            #line 15 "..\..\GUI\Views\DialPlan\RuleEditor\Row.cshtml"
        if(Model.InlineEdit)
        {

            
            #line default
            #line hidden
WriteLiteral("        <td>       \r\n        </td>\r\n");

            
            #line 20 "..\..\GUI\Views\DialPlan\RuleEditor\Row.cshtml"
        }

            
            #line default
            #line hidden
WriteLiteral("    <td");

WriteLiteral(" class=\"excludeQtip\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 22 "..\..\GUI\Views\DialPlan\RuleEditor\Row.cshtml"
   Write(Html.Partial(DialplanViewConfig.BaseDir + "RuleEditor/Source.cshtml", Model));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </td>\r\n    <td");

WriteLiteral(" class=\"condition excludeQtip\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" id=\"delImgContainer\"");

WriteLiteral(" class=\"hidden\"");

WriteLiteral(">\r\n            <img");

WriteLiteral(" height=\'10\'");

WriteLiteral(" src=\'/DllResources/ZenvoNo/GUI/Content/Dialplan/delete_icon.png\'");

WriteLiteral(" alt=\'[X]\'");

WriteLiteral(" />\r\n        </div>\r\n");

WriteLiteral("        ");

            
            #line 26 "..\..\GUI\Views\DialPlan\RuleEditor\Row.cshtml"
   Write(Html.Partial(DialplanViewConfig.BaseDir + "RuleEditor/Conditions.cshtml", Model));

            
            #line default
            #line hidden
WriteLiteral(" \r\n        <br />\r\n        <br />\r\n");

WriteLiteral("        ");

            
            #line 29 "..\..\GUI\Views\DialPlan\RuleEditor\Row.cshtml"
   Write(Html.Partial(DialplanViewConfig.BaseDir + "RuleEditor/Modifiers.cshtml", Model));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </td>\r\n    <td");

WriteLiteral(" class=\"destination excludeQtip\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 32 "..\..\GUI\Views\DialPlan\RuleEditor\Row.cshtml"
   Write(Html.Partial(DialplanViewConfig.BaseDir + "RuleEditor/Destination.cshtml", Model));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </td>\r\n    <td");

WriteLiteral(" class=\"excludeQtip description\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"margined\"");

WriteLiteral(">\r\n            Description:\r\n            <textarea");

WriteLiteral(" name=\"description\"");

WriteLiteral(" cols=\"30\"");

WriteLiteral(" rows=\"4\"");

WriteLiteral(" class=\"margined\"");

WriteLiteral(">");

            
            #line 37 "..\..\GUI\Views\DialPlan\RuleEditor\Row.cshtml"
                                                       Write(Model.Description);

            
            #line default
            #line hidden
WriteLiteral("</textarea>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"margined\"");

WriteLiteral(">\r\n            Ring Time:\r\n            <div class=\"margined\">\r\n                <input style=\"width: 50px\" id=\"ringTime\" name=\"RingTime\"");

WriteAttribute("value", Tuple.Create(" value=\"", 1690), Tuple.Create("\"", 1713)
, Tuple.Create(Tuple.Create("", 1698), Tuple.Create<System.Object, System.Int32>(Model.RingTime
, 1698), false)
);

WriteLiteral(" /> seconds\r\n            </div>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"margined\"");

WriteLiteral(">\r\n            Active Rule:\r\n            <div class=\"margined\">\r\n                <input type=\"checkbox\" name=\"RuleEnabled\" id=\"ruleEditor_Enabled\" ");

            
            #line 52 "..\..\GUI\Views\DialPlan\RuleEditor\Row.cshtml"
                                                                           Write(checkIfChecked);

            
            #line default
            #line hidden
WriteLiteral("/>\r\n                <label");

WriteLiteral(" for=\"ruleEditor_Enabled\"");

WriteLiteral(">This dial plan rule is used for routing</label>\r\n            </div>\r\n        </" +
"div>\r\n\r\n        <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" id=\"inlineEdit\"");

WriteAttribute("value", Tuple.Create(" value=\"", 2134), Tuple.Create("\"", 2158)
, Tuple.Create(Tuple.Create("", 2142), Tuple.Create<System.Object, System.Int32>(isNew
, 2142), false)
);

WriteLiteral(" />\r\n        <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" name=\"ID\"");

WriteAttribute("value", Tuple.Create(" value=\"", 2202), Tuple.Create("\"", 2219)
, Tuple.Create(Tuple.Create("", 2210), Tuple.Create<System.Object, System.Int32>(Model.ID
, 2210), false)
);

WriteLiteral(" />\r\n        <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" name=\"Scope\"");

WriteAttribute("value", Tuple.Create(" value=\"", 2266), Tuple.Create("\"", 2286)
, Tuple.Create(Tuple.Create("", 2274), Tuple.Create<System.Object, System.Int32>(Model.Scope
, 2274), false)
);

WriteLiteral(" />\r\n        <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" name=\"FilterType\"");

WriteLiteral(" id=\"rulefiltertype\"");

WriteAttribute("value", Tuple.Create(" value=\"", 2358), Tuple.Create("\"", 2383)
, Tuple.Create(Tuple.Create("", 2366), Tuple.Create<System.Object, System.Int32>(Model.FilterType
, 2366), false)
);

WriteLiteral(" />\r\n    </td>\r\n");

            
            #line 59 "..\..\GUI\Views\DialPlan\RuleEditor\Row.cshtml"
    if(Model.InlineEdit)
    {

            
            #line default
            #line hidden
WriteLiteral("        <td></td>\r\n");

            
            #line 62 "..\..\GUI\Views\DialPlan\RuleEditor\Row.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("</tr>\r\n\r\n");

            
            #line 64 "..\..\GUI\Views\DialPlan\RuleEditor\Row.cshtml"
  
    var columnSpan = Model.InlineEdit ?  6 : 4;

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<tr");

WriteLiteral(" height=\"50\"");

WriteLiteral(" class=\"editInputRow editButtons edit\"");

WriteLiteral(">\r\n    <td");

WriteAttribute("colspan", Tuple.Create(" colspan=\"", 2587), Tuple.Create("\"", 2605)
, Tuple.Create(Tuple.Create("", 2597), Tuple.Create<System.Object, System.Int32>(columnSpan
, 2597), false)
);

WriteLiteral(" class=\"buttonRow\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"ruleButtons\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" id=\"saveRuleResultDiv\"");

WriteLiteral("></div>\r\n            <div");

WriteLiteral(" class=\"left\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"midPurpleBTN shadow\"");

WriteAttribute("onclick", Tuple.Create(" onclick=\"", 2790), Tuple.Create("\"", 2834)
, Tuple.Create(Tuple.Create("", 2800), Tuple.Create("DialplanFormHelper.submit(", 2800), true)
, Tuple.Create(Tuple.Create("", 2826), Tuple.Create<System.Object, System.Int32>(isAjaxRequest
, 2826), false)
, Tuple.Create(Tuple.Create("", 2833), Tuple.Create(")", 2833), true)
);

WriteLiteral(">Save</div>\r\n            </div>\r\n            <div");

WriteAttribute("class", Tuple.Create(" class=\"", 2884), Tuple.Create("\"", 2910)
, Tuple.Create(Tuple.Create("", 2892), Tuple.Create("left", 2892), true)
, Tuple.Create(Tuple.Create(" ", 2896), Tuple.Create<System.Object, System.Int32>(deleteRuleButtonShow
, 2897), false)
);

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"midPurpleBTN shadow\"");

WriteLiteral(" onclick=\"DialplanFormHelper.deleteRule()\"");

WriteLiteral(">Delete</div>                 \r\n            </div>\r\n            <div");

WriteLiteral(" class=\"left\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"midPurpleBTN shadow\"");

WriteAttribute("onclick", Tuple.Create(" onclick=\"", 3136), Tuple.Create("\"", 3180)
, Tuple.Create(Tuple.Create("", 3146), Tuple.Create("DialplanFormHelper.cancel(", 3146), true)
, Tuple.Create(Tuple.Create("", 3172), Tuple.Create<System.Object, System.Int32>(isAjaxRequest
, 3172), false)
, Tuple.Create(Tuple.Create("", 3179), Tuple.Create(")", 3179), true)
);

WriteLiteral(">Cancel</div>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"clear\"");

WriteLiteral("></div>\r\n        </div>\r\n    </td>\r\n</tr>");

        }
    }
}
