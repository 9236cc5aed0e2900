namespace ZenvoNo.GUI.Views.DialPlan.RuleEditor
{
using System;
using VeltaBex;
using VeltaBex.Config.DialPlan;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Routing;
using System.Web.Security;
using System.Web.UI;
using VeltaBex.GUI.Dialplan;
using System.Web.Helpers;
    using System.Web;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/DialPlan/RuleEditor/SelectControl.cshtml")]
    public class SelectControl : System.Web.Mvc.WebViewPage<VeltaBex.GUI.Dialplan.SelectControlCollection>
    {
        public SelectControl()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

WriteLiteral("\r\n<script>\r\n    DialplanSelectControlHelper.create(\"");

    Write(Model.SelectControlModel.ID);

WriteLiteral("\");\r\n</script>\r\n\r\n");

  
    string _GlobalControlId = Model.SelectControlModel.ID;
    string _FormId = _GlobalControlId + "_Form";
    string _SelectId = _GlobalControlId + "_Select";
    string _TypeSelectId = _GlobalControlId + "_TypeSelect";
    string _OperatorSelectId = _GlobalControlId + "_OperatorSelect";
    string _ParamId = _GlobalControlId + "_Param";
    string _OptionalParamId = _GlobalControlId + "_OptionalParam";
    string _TimeProfileSelectId = _GlobalControlId + "_TimeProfileSelect";
    string _MessageTypeSelectId = _GlobalControlId + "_MessageTypeSelect";
    string _TimeProfileLinkId = _TimeProfileSelectId + "_Link";
    string _ShowFormButtonId = _GlobalControlId + "_showFormBtn";
    string _ImageId = _GlobalControlId + "_descriptionImage";
    string _AddButtonLabel = Model.SelectControlModel.AddButtonLabel;
    string _AddOnClick = "DialplanSelectControlHelper.getControl('" + _GlobalControlId + "').addItem()";
    string _HideFormOnClick = "DialplanSelectControlHelper.getControl('" + _GlobalControlId + "').hideForm()";
    string _ShowFormOnClick = "DialplanSelectControlHelper.getControl('" + _GlobalControlId + "').showForm()";
    string _ConditionTypeSelectOnChange = "DialplanSelectControlHelper.getControl('" + _GlobalControlId + "').conditionTypeSelectChanged()";

WriteLiteral("<div");

WriteAttribute("id", Tuple.Create(" id=\"", 1439), Tuple.Create("\"", 1454)
, Tuple.Create(Tuple.Create("", 1444), Tuple.Create<System.Object, System.Int32>(_GlobalControlId
, 1444), false)
);
WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"hidden\"");

WriteLiteral(">\r\n        <select");

WriteLiteral(" multiple=\"multiple\"");

WriteAttribute("name", Tuple.Create(" name=\"", 1519), Tuple.Create("\"", 1536)
, Tuple.Create(Tuple.Create("", 1526), Tuple.Create<System.Object, System.Int32>(_GlobalControlId
, 1526), false)
);

WriteAttribute("id", Tuple.Create(" id=\"", 1537), Tuple.Create("\"", 1551)
, Tuple.Create(Tuple.Create("", 1542), Tuple.Create<System.Object, System.Int32>(_SelectId
, 1542), false)
);
WriteLiteral("></select>\r\n    </div>\r\n    <table");

WriteLiteral(" class=\"conditionList\"");

WriteLiteral(">\r\n        <tr>\r\n            <td></td>\r\n        </tr>\r\n    </table>\r\n</div>\r\n<div");

WriteAttribute("id", Tuple.Create(" id=\"", 1689), Tuple.Create("\"", 1701)
, Tuple.Create(Tuple.Create("", 1694), Tuple.Create<System.Object, System.Int32>(_FormId
, 1694), false)
);

WriteLiteral(" style=\"display: none\"");

WriteLiteral(" >\r\n    <select");

WriteAttribute("id", Tuple.Create(" id=\"", 1739), Tuple.Create("\"", 1757)
, Tuple.Create(Tuple.Create("", 1744), Tuple.Create<System.Object, System.Int32>(_TypeSelectId
, 1744), false)
);

WriteAttribute("onchange", Tuple.Create(" onchange=\"", 1758), Tuple.Create("\"", 1781)
, Tuple.Create(Tuple.Create("", 1769), Tuple.Create<System.Object, System.Int32>(_ConditionTypeSelectOnChange
, 1769), false)
);
WriteLiteral(">\r\n");

         foreach (var item in Model.SelectControlModel.Types)
        {

WriteLiteral("            <option");

WriteAttribute("value", Tuple.Create(" value=\"", 1878), Tuple.Create("\"", 1897)
, Tuple.Create(Tuple.Create("", 1886), Tuple.Create<System.Object, System.Int32>(item.Value
, 1886), false)
);
WriteLiteral(">");

                       Write(item.Text);

WriteLiteral("</option>\r\n");

        }

WriteLiteral("    </select>\r\n    <select");

WriteAttribute("id", Tuple.Create(" id=\"", 1957), Tuple.Create("\"", 1979)
, Tuple.Create(Tuple.Create("", 1962), Tuple.Create<System.Object, System.Int32>(_OperatorSelectId
, 1962), false)
);
WriteLiteral(">\r\n");

         foreach (var item in Model.SelectControlModel.OperationTypes)
        {

WriteLiteral("            <option");

WriteAttribute("value", Tuple.Create(" value=\"", 2085), Tuple.Create("\"", 2104)
, Tuple.Create(Tuple.Create("", 2093), Tuple.Create<System.Object, System.Int32>(item.Value
, 2093), false)
);
WriteLiteral(">");

                       Write(item.Text);

WriteLiteral("</option>\r\n");

        }

WriteLiteral("    </select>\r\n    \r\n");

     if (Model.SelectControlModel.RuleScope == RuleFilterType.Messages)
    {

WriteLiteral("        <select");

WriteAttribute("id", Tuple.Create(" id=\"", 2283), Tuple.Create("\"", 2308)
, Tuple.Create(Tuple.Create("", 2288), Tuple.Create<System.Object, System.Int32>(_MessageTypeSelectId
, 2288), false)
);
WriteLiteral(" class=\"hidden\"");

WriteLiteral(">\r\n");

             foreach (var item in MessageTypes.GetMessageTypes())
            {

WriteLiteral("                <option");

WriteAttribute("value", Tuple.Create(" value=\"", 2432), Tuple.Create("\"", 2445)
, Tuple.Create(Tuple.Create("", 2440), Tuple.Create<System.Object, System.Int32>(item
, 2440), false)
);
WriteLiteral(">");

                           Write(item);

WriteLiteral("</option>\r\n");

            }

WriteLiteral("        </select>\r\n");

    }
    else
    {

WriteLiteral("        <select");

WriteAttribute("id", Tuple.Create(" id=\"", 2564), Tuple.Create("\"", 2589)
, Tuple.Create(Tuple.Create("", 2569), Tuple.Create<System.Object, System.Int32>(_TimeProfileSelectId
, 2569), false)
);
WriteLiteral(" class=\"hidden\"");

WriteLiteral(">\r\n");

             foreach (var item in Model.SelectControlModel.TimeProfiles)
            {

WriteLiteral("                <option");

WriteAttribute("value", Tuple.Create(" value=\"", 2723), Tuple.Create("\"", 2745)
, Tuple.Create(Tuple.Create("", 2731), Tuple.Create<System.Object, System.Int32>(item.Value
, 2731), false)
);
WriteLiteral(">");

                           Write(item.Text);

WriteLiteral("</option>\r\n");

            }

WriteLiteral("        </select>\r\n");

WriteLiteral("        <a");

WriteLiteral(" href=\"/PreferencesBar/Index?subMenu=TimeProfiles&isAjaxRequest=true\"");

WriteAttribute("id", Tuple.Create(" id=\"", 2884), Tuple.Create("\"", 2913)
, Tuple.Create(Tuple.Create("", 2889), Tuple.Create<System.Object, System.Int32>(_TimeProfileLinkId
, 2889), false)
);
WriteLiteral(" target=\"_blank\"");

WriteLiteral(" class=\"hidden\"");

WriteLiteral(">View time profiles</a>\r\n");

    }

WriteLiteral("    \r\n");

     if (Model.RuleEditorModel.FilterType == RuleFilterType.Call)
    {

Write(Html.Partial(DialplanViewConfig.BaseDir + "RuleEditor/SourceSelection.cshtml", Model.RuleEditorModel));

    }

WriteLiteral("    \r\n    <input");

WriteLiteral(" type=\"text\"");

WriteAttribute("id", Tuple.Create(" id=\"", 3216), Tuple.Create("\"", 3229)
, Tuple.Create(Tuple.Create("", 3221), Tuple.Create<System.Object, System.Int32>(_ParamId
, 3221), false)
);
WriteLiteral(" size=\"10\"");

WriteLiteral(" /> <input");

WriteLiteral(" type=\"text\"");

WriteAttribute("id", Tuple.Create(" id=\"", 3262), Tuple.Create("\"", 3283)
, Tuple.Create(Tuple.Create("", 3267), Tuple.Create<System.Object, System.Int32>(_OptionalParamId
, 3267), false)
);
WriteLiteral(" size=\"10\"");

WriteLiteral(" class=\"hidden\"");

WriteLiteral(" />\r\n    <br />\r\n    <div");

WriteLiteral(" class=\"conditionbuttons\"");

WriteLiteral(">\r\n        <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" value=\"Add\"");

WriteAttribute("onclick", Tuple.Create(" onclick=\"", 3402), Tuple.Create("\"", 3421)
, Tuple.Create(Tuple.Create("", 3412), Tuple.Create<System.Object, System.Int32>(_AddOnClick
, 3412), false)
);
WriteLiteral(" />\r\n        <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" value=\"Cancel\"");

WriteAttribute("onclick", Tuple.Create(" onclick=\"", 3470), Tuple.Create("\"", 3492)
, Tuple.Create(Tuple.Create("", 3480), Tuple.Create<System.Object, System.Int32>(_HideFormOnClick
, 3480), false)
);
WriteLiteral(" />\r\n    </div>\r\n    <br />\r\n</div>\r\n<input");

WriteLiteral(" type=\"button\"");

WriteAttribute("onclick", Tuple.Create(" onclick=\"", 3550), Tuple.Create("\"", 3570)
, Tuple.Create(Tuple.Create("", 3560), Tuple.Create<System.Object, System.Int32>(_ShowFormOnClick
, 3560), false)
);

WriteAttribute("id", Tuple.Create(" id=\"", 3571), Tuple.Create("\"", 3590)
, Tuple.Create(Tuple.Create("", 3576), Tuple.Create<System.Object, System.Int32>(_ShowFormButtonId
, 3576), false)
);

WriteAttribute("value", Tuple.Create(" value=\"", 3591), Tuple.Create("\"", 3616)
, Tuple.Create(Tuple.Create("", 3599), Tuple.Create<System.Object, System.Int32>(_AddButtonLabel
, 3599), false)
);
WriteLiteral(" />");

        }
    }
}
#pragma warning restore 1591
