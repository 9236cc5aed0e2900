namespace ZenvoNo.GUI.Views.DialPlan.RuleEditor
{
using VeltaBex;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Routing;
using System.Web.Security;
using System.Web.UI;
using VeltaBex.GUI.Dialplan;
using VeltaBex.Config.DialPlan;
using VeltaBex.Config.DialPlan.Modifiers;
using System.Web.Helpers;
    using System.Web;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/DialPlan/RuleEditor/Modifiers.cshtml")]
    public class Modifiers : System.Web.Mvc.WebViewPage<VeltaBex.GUI.Dialplan.RuleEditorModel>
    {
        public Modifiers()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

  
    string _MatchObject = Model.FilterType == RuleFilterType.Messages ? "message" : "call";
    SelectControlModel selectcontrol = new SelectControlModel("modifiers");
    selectcontrol.AddButtonLabel = "Add new modifier";

    if (Model.FilterType != RuleFilterType.Messages)
    {
        selectcontrol.Types.Add(new SelectControlItemModel
        {
            Value = "DialedNum",
            Text = "Dialed number"
        });
        selectcontrol.Types.Add(new SelectControlItemModel
        {
            Value = "CallerID",
            Text = "Caller ID"
        });
        selectcontrol.Types.Add(new SelectControlItemModel
        {
            Value = "CallerDisplay",
            Text = "Caller display"
        });

        switch (Model.FilterType)
        {
            case RuleFilterType.All:
                break;
            case RuleFilterType.Called:
                break;
            case RuleFilterType.Call:
                break;
        }
    }
    else
    {
        selectcontrol.Types.Add(new SelectControlItemModel
        {
            Value = "Recipient",
            Text = "Recipient"
        });

        selectcontrol.Types.Add(new SelectControlItemModel
        {
            Value = "Sender",
            Text = "Sender"
        });
    }

    selectcontrol.OperationTypes.Add(new SelectControlItemModel
    {
        Value = RoutingPropertyModifierOperation.Replace.ToString(),
        Text = "Replace"
    });

    selectcontrol.OperationTypes.Add(new SelectControlItemModel
    {
        Value = RoutingPropertyModifierOperation.AddDigitsFront.ToString(),
        Text = "Add prefix"
    });
    
    selectcontrol.OperationTypes.Add(new SelectControlItemModel
    {
        Value = RoutingPropertyModifierOperation.AddDigitsEnd.ToString(),
        Text = "Add suffix"
    });

    selectcontrol.OperationTypes.Add(new SelectControlItemModel
    {
        Value = RoutingPropertyModifierOperation.RemoveDigitsFront.ToString(),
        Text = "Strip digits front"
    });

    selectcontrol.OperationTypes.Add(new SelectControlItemModel
    {
        Value = RoutingPropertyModifierOperation.RemoveDigitsEnd.ToString(),
        Text = "Strip digits end"
    });

    selectcontrol.OperationTypes.Add(new SelectControlItemModel
    {
        Value = RoutingPropertyModifierOperation.Regex.ToString(),
        Text = "Use regex"
    });
    

WriteLiteral("\r\n\r\n<p");

WriteLiteral(" class=\"descriptionLabel margined\"");

WriteLiteral(">\r\n    Modifiers allow you to change the properties of the ");

                                Write(_MatchObject);

WriteLiteral(" if the ");

                                                          Write(_MatchObject);

WriteLiteral(" will be routed by this dial plan rule.\r\n</p>\r\n\r\n");

Write(Html.Partial(DialplanViewConfig.BaseDir + "RuleEditor/SelectControl.cshtml", new SelectControlCollection(selectcontrol, Model)));

WriteLiteral("\r\n<script>\r\n    var modifiers = ");

               Write(Html.Raw(Json.Encode(Model.Modifiers)));

WriteLiteral(";\r\n    for(var i = 0; i < modifiers.length; i++) {\r\n        var current = modifiers[i" +
"];\r\n        DialplanSelectControlHelper.getControl(\"modifiers\").addSpecificIte" +
"m(current.Match, current.Operator, current.Parameter, current.OptionalParamet" +
"er);\r\n    }\r\n</script>");

        }
    }
}
#pragma warning restore 1591
