#pragma warning disable 1591

namespace ZenvoNo.GUI.Views.DialPlan.RuleEditor
{
    #line 2 "..\..\GUI\Views\DialPlan\RuleEditor\Source.cshtml"
    using System;
    
    #line default
    #line hidden
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    
    #line 3 "..\..\GUI\Views\DialPlan\RuleEditor\Source.cshtml"
    using VeltaBex.Config.DialPlan;
    
    #line default
    #line hidden
    using VeltaBex.GUI;
    
    #line 4 "..\..\GUI\Views\DialPlan\RuleEditor\Source.cshtml"
    using VeltaBex.GUI.Dialplan;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/DialPlan/RuleEditor/Source.cshtml")]
    public class Source : System.Web.Mvc.WebViewPage<VeltaBex.GUI.Dialplan.RuleEditorModel>
    {
        public Source()
        {
        }
        public override void Execute()
        {
            WriteLiteral("\r\n");
            
            #line 3 "..\..\GUI\Views\DialPlan\RuleEditor\Source.cshtml"
  
    string class_hidden = "class=hidden";
    string msgCmpClass = (Model.FilterType == RuleFilterType.Messages) ? class_hidden : (string)"";
    string crCmpClass = (Model.FilterType == RuleFilterType.NotAnsweredCalls) ? class_hidden : (string)"";
    string crCmpClass2 = (Model.FilterType != RuleFilterType.Messages) ? class_hidden : (string)"";
    string crCmpClass3 = (Model.FilterType != RuleFilterType.NotAnsweredCalls) ? class_hidden : (string)"";

    var checked_tag = "checked='checked'";
    var msgCmp_checked = (Model.FilterType == RuleFilterType.Messages &&
                          Model.SourceType == SourceType.Any)
                             ? checked_tag
                             : (string) "";
    var crCmp_checked = (Model.FilterType == RuleFilterType.NotAnsweredCalls &&
                         Model.SourceType == SourceType.Any)
                            ? checked_tag
                            : (string) "";
    var crCmp_checked_specLine = (Model.SourceType == SourceType.System) ? checked_tag : (string) "";
    

    #line default
    #line hidden
            WriteLiteral("\r\n\r\n<div ");
            
            #line 27 "..\..\GUI\Views\DialPlan\RuleEditor\Source.cshtml"
      Write(crCmpClass2);
            
            #line default
            #line hidden
            WriteLiteral(" id=\"rules_source_message\" class=\"extRadioCol\">\r\n    <ul>\r\n        <li>\r\n            <input");
            
            #line 29 "..\..\GUI\Views\DialPlan\RuleEditor\Source.cshtml"
                WriteLiteral(" type=\"radio\"");
            
            #line default
            #line hidden
            
            #line 29 "..\..\GUI\Views\DialPlan\RuleEditor\Source.cshtml"
                            WriteLiteral(" name=\"sourceType\"");
            
            #line default
            #line hidden
            WriteLiteral(" id=\"caller_message_any\"");
            WriteAttribute("value", Tuple.Create(" value=\"", 1164), Tuple.Create("\"", 1187)
            
            #line 29 "..\..\GUI\Views\DialPlan\RuleEditor\Source.cshtml"
                                                                                    , Tuple.Create(Tuple.Create("", 1172), Tuple.Create<System.Object, System.Int32>(SourceType.Any
            
            #line default
            #line hidden
            , 1172), false)
            );
            WriteLiteral("  ");
            
            #line 29 "..\..\GUI\Views\DialPlan\RuleEditor\Source.cshtml"
                                                                                                                Write(msgCmp_checked);
            
            #line default
            #line hidden
            WriteLiteral(" /> <label");
            
            #line 29 "..\..\GUI\Views\DialPlan\RuleEditor\Source.cshtml"
                                                                                                                                          WriteLiteral(" for=\"caller_message_any\"");
            
            #line default
            #line hidden
            WriteLiteral(">Any source</label>\r\n        </li>\r\n        <li>\r\n            <input");
            
            #line 31 "..\..\GUI\Views\DialPlan\RuleEditor\Source.cshtml"
                WriteLiteral(" type=\"radio\"");
            
            #line default
            #line hidden
            
            #line 31 "..\..\GUI\Views\DialPlan\RuleEditor\Source.cshtml"
                            WriteLiteral(" name=\"sourceType\"");
            
            #line default
            #line hidden
            WriteLiteral(" id=\"caller_system\"");
            WriteAttribute("value", Tuple.Create(" value=\"", 1360), Tuple.Create("\"", 1386)
            
            #line 31 "..\..\GUI\Views\DialPlan\RuleEditor\Source.cshtml"
                                                                              , Tuple.Create(Tuple.Create("", 1368), Tuple.Create<System.Object, System.Int32>(SourceType.System
            
            #line default
            #line hidden
            , 1368), false)
            );
            WriteLiteral("  ");
            
            #line 31 "..\..\GUI\Views\DialPlan\RuleEditor\Source.cshtml"
                                                                                                            Write(crCmp_checked_specLine);
            
            #line default
            #line hidden
            WriteLiteral(" /> <label");
            
            #line 31 "..\..\GUI\Views\DialPlan\RuleEditor\Source.cshtml"
                                                                                                                                   WriteLiteral(" for=\"caller_system\"");
            
            #line default
            #line hidden
            WriteLiteral(">PBX</label>\r\n        </li>\r\n    </ul>\r\n</div>\r\n<div ");
            
            #line 34 "..\..\GUI\Views\DialPlan\RuleEditor\Source.cshtml"
      Write(crCmpClass3);
            
            #line default
            #line hidden
            WriteLiteral(" id=\"rules_source_missedcall\" class=\"extRadioCol\">\r\n    <ul>\r\n        <li>\r\n            <input");
            
            #line 36 "..\..\GUI\Views\DialPlan\RuleEditor\Source.cshtml"
                WriteLiteral(" type=\"radio\"");
            
            #line default
            #line hidden
            
            #line 36 "..\..\GUI\Views\DialPlan\RuleEditor\Source.cshtml"
                            WriteLiteral(" name=\"sourceType\"");
            
            #line default
            #line hidden
            WriteLiteral(" id=\"caller_missed_any\"");
            WriteAttribute("value", Tuple.Create(" value=\"", 1650), Tuple.Create("\"", 1673)
            
            #line 36 "..\..\GUI\Views\DialPlan\RuleEditor\Source.cshtml"
                                                                                      , Tuple.Create(Tuple.Create("", 1658), Tuple.Create<System.Object, System.Int32>(SourceType.Any
            
            #line default
            #line hidden
            , 1658), false)
            );
            WriteLiteral("  ");
            
            #line 36 "..\..\GUI\Views\DialPlan\RuleEditor\Source.cshtml"
                                                                                                      Write(crCmp_checked);
            
            #line default
            #line hidden
            WriteLiteral(" /> <label");
            
            #line 36 "..\..\GUI\Views\DialPlan\RuleEditor\Source.cshtml"
                                                                                                                             WriteLiteral(" for=\"caller_missed_any\"");
            
            #line default
            #line hidden
            WriteLiteral(">Any source</label>            \r\n        </li>\r\n    </ul>\r\n</div>\r\n<div ");
            
            #line 39 "..\..\GUI\Views\DialPlan\RuleEditor\Source.cshtml"
      Write(crCmpClass);
            
            #line default
            #line hidden
            WriteLiteral(" id=\"rules_source_in\">\r\n");
            WriteLiteral("    ");
            
            #line 41 "..\..\GUI\Views\DialPlan\RuleEditor\Source.cshtml"
Write(Html.Partial(DialplanViewConfig.BaseDir + "RuleEditor/SourceOutsideLine.cshtml", Model));
            
            #line default
            #line hidden
            WriteLiteral("\r\n</div>\r\n<div ");
            
            #line 43 "..\..\GUI\Views\DialPlan\RuleEditor\Source.cshtml"
      Write(msgCmpClass);
            
            #line default
            #line hidden
            WriteLiteral(" id=\"rules_source_out\">\r\n");
            WriteLiteral("    ");
            
            #line 45 "..\..\GUI\Views\DialPlan\RuleEditor\Source.cshtml"
Write(Html.Partial(DialplanViewConfig.BaseDir + "RuleEditor/SourceExtensions.cshtml", Model));
            
            #line default
            #line hidden
            WriteLiteral("\r\n</div>\r\n");
        }
    }
}
#pragma warning restore 1591
