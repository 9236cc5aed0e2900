namespace ZenvoNo.GUI.Views.DialPlan.RuleEditor {
    using System;
    using System.Collections.Generic;
    using System.IO.Compression;
using System.Linq;
    using System.Net.Security;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
using VeltaBex;


using VeltaBex.GUI.Dialplan;
using VeltaBex.Config.DialPlan.Conditions;
    
    
    using System.CodeDom.Compiler;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/DialPlan/RuleEditor/Conditions.cshtml")]
    public class Conditions : System.Web.Mvc.WebViewPage<VeltaBex.GUI.Dialplan.RuleEditorModel> {
        public Conditions()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

 
			String routeName = "outbound calls";
        	String redirectToEventsUrl = @"http://docs.example/call-routing-for-outbound-calls.html";
        	var callConditionselectControlModel = new SelectControlModel("conditions");
        	callConditionselectControlModel.AddButtonLabel = "Add new condition";
            callConditionselectControlModel.RuleScope = Model.FilterType;

			if(Model.FilterType == RuleFilterType.NotAnsweredCalls) {
				routeName = "missed calls";
				redirectToEventsUrl = @"http://docs.example/call-routing-for-missed-calls.html";
			
			} else if(Model.FilterType != RuleFilterType.Messages) {
				callConditionselectControlModel.Types.Add(new SelectControlItemModel{Value="DialedNum",Text="Dialed number"});

			}

			if(Model.FilterType == RuleFilterType.Messages) {
				callConditionselectControlModel.Types.Add(new SelectControlItemModel{Value="Recipient",Text="Recipient"});
				callConditionselectControlModel.Types.Add(new SelectControlItemModel{Value="Sender",Text="Sender"});
				callConditionselectControlModel.Types.Add(new SelectControlItemModel{Value="MessageType",Text="Type"});
				
				routeName = "messages";
				redirectToEventsUrl = @"http://docs.example/call-routing-for-messages.html";
			}
			else {
				callConditionselectControlModel.Types.Add(new SelectControlItemModel{Value="CallerID",Text="Caller ID"});
				callConditionselectControlModel.Types.Add(new SelectControlItemModel{Value="CallerDisplay",Text="Caller display"});
				callConditionselectControlModel.Types.Add(new SelectControlItemModel{Value="TimeProfile",Text="Time profile"});
				if(Model.FilterType == RuleFilterType.InboundCalls) {
					routeName = "inbound calls";
					redirectToEventsUrl = @"http://docs.example/call-routing-for-inbound-calls.html";
				}
			}
			
			if(Model.FilterType == RuleFilterType.NotAnsweredCalls) {
				callConditionselectControlModel.Types.Add(new SelectControlItemModel{Value="Source",Text="Source"});
			}
			
			callConditionselectControlModel.OperationTypes.Add(new SelectControlItemModel{Value=ConditionOperator.Equals.ToString(),Text="equals"});
			callConditionselectControlModel.OperationTypes.Add(new SelectControlItemModel{Value=ConditionOperator.StartsWith.ToString(),Text="starts with"});
			callConditionselectControlModel.OperationTypes.Add(new SelectControlItemModel{Value=ConditionOperator.EndsWith.ToString(),Text="ends with"});
			callConditionselectControlModel.OperationTypes.Add(new SelectControlItemModel{Value=ConditionOperator.Contains.ToString(),Text="contains"});
			callConditionselectControlModel.OperationTypes.Add(new SelectControlItemModel{Value=ConditionOperator.Matches.ToString(),Text="matches regex"});
			callConditionselectControlModel.OperationTypes.Add(new SelectControlItemModel{Value=ConditionOperator.Length.ToString(),Text="length"});
			callConditionselectControlModel.OperationTypes.Add(new SelectControlItemModel{Value=ConditionOperator.LengthMin.ToString(),Text="minimum length"});
			callConditionselectControlModel.OperationTypes.Add(new SelectControlItemModel{Value=ConditionOperator.LengthMax.ToString(),Text="maximum length"});

			foreach(TimeProfileInfo timeProfileInfo in Model.TimeProfiles) {
				callConditionselectControlModel.TimeProfiles.Add(new SelectControlItemModel{Value=timeProfileInfo.Id,Text=timeProfileInfo.Name});
			}
		
            

WriteLiteral("\r\n\r\n<div");

WriteLiteral(" class=\"descriptionLabel margined\"");

WriteLiteral(">\r\n    For more information on dial plan conditions and modifiers regarding ");

            
            #line 69 "..\..\GUI\Views\DialPlan\RuleEditor\Conditions.cshtml"
Write(routeName);

            
            #line default
            #line hidden
WriteLiteral(", please refer to <a");

WriteAttribute("href", Tuple.Create(" href=\"", 3619), Tuple.Create("\"", 3635)
            
            #line 69 "..\..\GUI\Views\DialPlan\RuleEditor\Conditions.cshtml"
, Tuple.Create(Tuple.Create("", 3626), Tuple.Create<System.Object, System.Int32>(redirectToEventsUrl
, 3626), false)
);

WriteLiteral(" target=\"_blank\"");

WriteLiteral(">this guide</a>.\r\n</div>\r\n<br />\r\n\r\n");

            
            #line 73 "..\..\GUI\Views\DialPlan\RuleEditor\Conditions.cshtml"
 if(Model.FilterType == RuleFilterType.NotAnsweredCalls) { 
            
            #line default
            #line hidden
WriteLiteral("    <div");

WriteLiteral(" style=\"margin-bottom: 15px;\"");

WriteLiteral(">\r\n        <p");

WriteLiteral(" class=\"descriptionLabel margined\"");

WriteLiteral(">Redirect the call if it cannot be connected because:</p>\r\n");

            
            #line 76 "..\..\GUI\Views\DialPlan\RuleEditor\Conditions.cshtml"
  foreach(KeyValuePair<string, string> callStateKeyval in Model.CallStateChoices) { 
                String callStateChecked = Model.SelectedCallStateCondition != null &&  
                    callStateKeyval.Key.ToLower() == Model.SelectedCallStateCondition.ToLower() 
                    ? "checked=checked" : "";
            
                String id = "SelectedCallStateCondition_" + callStateKeyval.Value;

            
            #line default
            #line hidden
WriteLiteral("            <p><input");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" name=\"SelectedCallStateCondition\"");

WriteAttribute("id", Tuple.Create(" id=\"", 4268), Tuple.Create("\"", 4280)
            
            #line 80 "..\..\GUI\Views\DialPlan\RuleEditor\Conditions.cshtml"
, Tuple.Create(Tuple.Create("", 4273), Tuple.Create<System.Object, System.Int32>(id
, 4273), false)
);

WriteAttribute("value", Tuple.Create(" value=\"", 4281), Tuple.Create("\"", 4297)
            
            #line 80 "..\..\GUI\Views\DialPlan\RuleEditor\Conditions.cshtml"
, Tuple.Create(Tuple.Create("", 4289), Tuple.Create<System.Object, System.Int32>(callStateKeyval.Key
, 4289), false)
);

WriteLiteral(" ");

            
            #line 80 "..\..\GUI\Views\DialPlan\RuleEditor\Conditions.cshtml"
                                                                                                             Write(callStateChecked);

            
            #line default
            #line hidden
WriteLiteral(" /><label");

WriteAttribute("for", Tuple.Create(" for=\"", 4320), Tuple.Create("\"", 4333)
            
            #line 80 "..\..\GUI\Views\DialPlan\RuleEditor\Conditions.cshtml"
, Tuple.Create(Tuple.Create("", 4326), Tuple.Create<System.Object, System.Int32>(id
, 4326), false)
);

WriteLiteral(">");

            
            #line 80 "..\..\GUI\Views\DialPlan\RuleEditor\Conditions.cshtml"
                                                                                                                                    Write(callStateKeyval.Value);

            
            #line default
            #line hidden
WriteLiteral("</label></p>\r\n");

            
            #line 81 "..\..\GUI\Views\DialPlan\RuleEditor\Conditions.cshtml"
        }
            
            #line default
            #line hidden
WriteLiteral("    </div>\r\n");

            
            #line 83 "..\..\GUI\Views\DialPlan\RuleEditor\Conditions.cshtml"
}
            
            #line default
            #line hidden
WriteLiteral("\r\n<div");

WriteLiteral(" class=\"descriptionLabel\"");

WriteLiteral(">\r\n    You can specify multiple conditions to this routing rule. If no conditions" +
" are defined, all ");

            
            #line 85 "..\..\GUI\Views\DialPlan\RuleEditor\Conditions.cshtml"
       Write(routeName);

            
            #line default
            #line hidden
WriteLiteral(" will be sent to the selected destination from the specified source.\r\n</div>\r\n\r\n");

            
            #line 88 "..\..\GUI\Views\DialPlan\RuleEditor\Conditions.cshtml"
Write(Html.Partial(VeltaBex.GUI.Dialplan.DialplanViewConfig.BaseDir + "RuleEditor/SelectControl.cshtml", 
				new SelectControlCollection(callConditionselectControlModel, 
				Model)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<script>\r\n    var conditions = ");

            
            #line 95 "..\..\GUI\Views\DialPlan\RuleEditor\Conditions.cshtml"
               Write(Html.Raw(Json.Encode(Model.Conditions)));

            
            #line default
            #line hidden
WriteLiteral(";\r\n    var filterType = ");

            
            #line 96 "..\..\GUI\Views\DialPlan\RuleEditor\Conditions.cshtml"
               Write(Html.Raw(Json.Encode(Model.FilterType)));

            
            #line default
            #line hidden
WriteLiteral(@";
    for(var i = 0; i < conditions.length; i++) {
        var current = conditions[i];

        // do not display the callstate conditions in the list
        if (filterType == ""2"") {
            if (current.Match == ""CallState"")
                continue;
        }

        DialplanSelectControlHelper.getControl(""conditions"").addSpecificItem(current.Match, current.Operator, current.Parameter, current.OptionalParameter);
    }
</script>");
        }
    }
}
#pragma warning restore 1591
