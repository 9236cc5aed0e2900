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
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/DialPlan/RuleFilterSelection.cshtml")]
    public class RuleFilterSelection : System.Web.Mvc.WebViewPage<VeltaBex.GUI.Dialplan.RuleFilterSelectionModel>
    {
        public RuleFilterSelection()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

 
			String selectString = "selected=selected";
			
            String inboundSelected = Model.SelectedFilter == VeltaBex.GUI.Dialplan.RuleFilterType.InboundCalls ? selectString : "";
            String outboundSelected = Model.SelectedFilter == VeltaBex.GUI.Dialplan.RuleFilterType.OutboundCalls ? selectString : "";
            String missedSelected = Model.SelectedFilter == VeltaBex.GUI.Dialplan.RuleFilterType.NotAnsweredCalls ? selectString : "";
            String messagesSelected = Model.SelectedFilter == VeltaBex.GUI.Dialplan.RuleFilterType.Messages ? selectString : "";
            
            String inbound = Model.ShortFilterNames ? "Inbound" : "Inbound calls";
            String outbound = Model.ShortFilterNames ? "Outbound" : "Outbound calls";
            String missed = Model.ShortFilterNames ? "Missed" : "Missed calls";
            String messages = Model.ShortFilterNames ? "Messages" : "Messages";
			
			
            

WriteLiteral("\r\n<div class=\"routeSelectionDiv\">\r\n    <select id=\"ruleTypeCombobox\" onchange=\"");

            
            #line 16 "..\..\GUI\Views\DialPlan\RuleFilterSelection.cshtml"
                                        Write(Model.OnChangeAction);

            
            #line default
            #line hidden
WriteLiteral("\">\r\n        <option value=\"");

            
            #line 17 "..\..\GUI\Views\DialPlan\RuleFilterSelection.cshtml"
                  Write(VeltaBex.GUI.Dialplan.RuleFilterType.InboundCalls);

            
            #line default
            #line hidden
WriteLiteral("\" ");

            
            #line 17 "..\..\GUI\Views\DialPlan\RuleFilterSelection.cshtml"
                                                                                                 Write(inboundSelected);

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 17 "..\..\GUI\Views\DialPlan\RuleFilterSelection.cshtml"
                                                                                                                                   Write(inbound);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n        <option value=\"");

            
            #line 18 "..\..\GUI\Views\DialPlan\RuleFilterSelection.cshtml"
                  Write(VeltaBex.GUI.Dialplan.RuleFilterType.OutboundCalls);

            
            #line default
            #line hidden
WriteLiteral("\" ");

            
            #line 18 "..\..\GUI\Views\DialPlan\RuleFilterSelection.cshtml"
                                                                                                  Write(outboundSelected);

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 18 "..\..\GUI\Views\DialPlan\RuleFilterSelection.cshtml"
                                                                                                                                       Write(outbound);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n        <option value=\"");

            
            #line 19 "..\..\GUI\Views\DialPlan\RuleFilterSelection.cshtml"
                  Write(VeltaBex.GUI.Dialplan.RuleFilterType.NotAnsweredCalls);

            
            #line default
            #line hidden
WriteLiteral("\" ");

            
            #line 19 "..\..\GUI\Views\DialPlan\RuleFilterSelection.cshtml"
                                                                                                Write(missedSelected);

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 19 "..\..\GUI\Views\DialPlan\RuleFilterSelection.cshtml"
                                                                                                                            Write(missed);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n        <option value=\"");

            
            #line 20 "..\..\GUI\Views\DialPlan\RuleFilterSelection.cshtml"
                  Write(VeltaBex.GUI.Dialplan.RuleFilterType.Messages);

            
            #line default
            #line hidden
WriteLiteral("\" ");

            
            #line 20 "..\..\GUI\Views\DialPlan\RuleFilterSelection.cshtml"
                                                                                                   Write(messagesSelected);

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 20 "..\..\GUI\Views\DialPlan\RuleFilterSelection.cshtml"
                                                                                                                                   Write(messages);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n    </select>\r\n</div>");
        }
    }
}
#pragma warning restore 1591
