#pragma warning disable 1591

namespace ZenvoNo.GUI.Views.DialPlan.RuleEditor
{
    #line 2 "..\..\GUI\Views\DialPlan\RuleEditor\SourceOutsideLine.cshtml"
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
    
    #line 3 "..\..\GUI\Views\DialPlan\RuleEditor\SourceOutsideLine.cshtml"
    using VeltaBex.Config.DialPlan;
    
    #line default
    #line hidden
    using VeltaBex.GUI;
    
    #line 4 "..\..\GUI\Views\DialPlan\RuleEditor\SourceOutsideLine.cshtml"
    using VeltaBex.GUI.Dialplan;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/DialPlan/RuleEditor/SourceOutsideLine.cshtml")]
    public class SourceOutsideLine : System.Web.Mvc.WebViewPage<VeltaBex.GUI.Dialplan.RuleEditorModel>
    {
        public SourceOutsideLine()
        {
        }
        public override void Execute()
        {
            WriteLiteral("\r\n");
            
            #line 2 "..\..\GUI\Views\DialPlan\RuleEditor\SourceOutsideLine.cshtml"
  
    SourceType srcType = Model.SourceType;
    var isSrcAnyLine = (srcType == SourceType.AnyOutsideLine);
    var isSrcSpecLine = (srcType == SourceType.OutsideLine);

    string checked_tag = "checked='checked'";

    string olAny_checked = isSrcAnyLine ? checked_tag : (string)"";
    string olSpec_checked = isSrcSpecLine ? checked_tag : (string)"";

    #line default
    #line hidden
            WriteLiteral("\r\n\r\n<div");
            
            #line 14 "..\..\GUI\Views\DialPlan\RuleEditor\SourceOutsideLine.cshtml"
  WriteLiteral(" class=\"extRadioCol\"");
            
            #line default
            #line hidden
            WriteLiteral(">\r\n    <ul>\r\n");
            
            #line 16 "..\..\GUI\Views\DialPlan\RuleEditor\SourceOutsideLine.cshtml"
    if (Model.FilterType != RuleFilterType.NotAnsweredCalls)
    {
            
            #line default
            #line hidden
            WriteLiteral("            <li>\r\n                <input");
            
            #line 18 "..\..\GUI\Views\DialPlan\RuleEditor\SourceOutsideLine.cshtml"
                    WriteLiteral(" type=\"radio\"");
            
            #line default
            #line hidden
            
            #line 18 "..\..\GUI\Views\DialPlan\RuleEditor\SourceOutsideLine.cshtml"
                                WriteLiteral(" name=\"sourceType\"");
            
            #line default
            #line hidden
            WriteLiteral(" id=\"caller_anyLine\"");
            WriteAttribute("value", Tuple.Create(" value=\"", 710), Tuple.Create("\"", 744)
            
            #line 18 "..\..\GUI\Views\DialPlan\RuleEditor\SourceOutsideLine.cshtml"
                                                                     , Tuple.Create(Tuple.Create("", 718), Tuple.Create<System.Object, System.Int32>(SourceType.AnyOutsideLine
            
            #line default
            #line hidden
            , 718), false)
            );
            WriteLiteral("  ");
            
            #line 18 "..\..\GUI\Views\DialPlan\RuleEditor\SourceOutsideLine.cshtml"
                                                                                              Write(olAny_checked);
            
            #line default
            #line hidden
            WriteLiteral(" /> <label");
            
            #line 18 "..\..\GUI\Views\DialPlan\RuleEditor\SourceOutsideLine.cshtml"
                                                                                                                        WriteLiteral(" for=\"caller_anyLine\"");
            
            #line default
            #line hidden
            WriteLiteral(">Any outside line</label>\r\n            </li>\r\n");
            
            #line 20 "..\..\GUI\Views\DialPlan\RuleEditor\SourceOutsideLine.cshtml"
        
        
    }

            
            #line default
            #line hidden
            WriteLiteral("        <li>\r\n            <div>\r\n                <input");
            
            #line 24 "..\..\GUI\Views\DialPlan\RuleEditor\SourceOutsideLine.cshtml"
                    WriteLiteral(" type=\"radio\"");
            
            #line default
            #line hidden
            
            #line 24 "..\..\GUI\Views\DialPlan\RuleEditor\SourceOutsideLine.cshtml"
                                WriteLiteral(" name=\"sourceType\"");
            
            #line default
            #line hidden
            WriteLiteral(" id=\"caller_specLine_select\"");
            WriteAttribute("value", Tuple.Create(" value=\"", 963), Tuple.Create("\"", 994)
            
            #line 24 "..\..\GUI\Views\DialPlan\RuleEditor\SourceOutsideLine.cshtml"
                                                                                                , Tuple.Create(Tuple.Create("", 971), Tuple.Create<System.Object, System.Int32>(SourceType.OutsideLine
            
            #line default
            #line hidden
            , 971), false)
            );
            WriteLiteral(" ");
            
            #line 24 "..\..\GUI\Views\DialPlan\RuleEditor\SourceOutsideLine.cshtml"
                                                                                                                                           Write(olSpec_checked);
            
            #line default
            #line hidden
            WriteLiteral(" /> <label");
            
            #line 24 "..\..\GUI\Views\DialPlan\RuleEditor\SourceOutsideLine.cshtml"
                                                                                                                                                                   WriteLiteral(" for=\"caller_specLine_select\"");
            
            #line default
            #line hidden
            WriteLiteral(">Specific outside line:</label>\r\n                <div");
            
            #line 25 "..\..\GUI\Views\DialPlan\RuleEditor\SourceOutsideLine.cshtml"
                     WriteLiteral(" class=\"params\"");
            
            #line default
            #line hidden
            WriteLiteral(">\r\n");
            
            #line 26 "..\..\GUI\Views\DialPlan\RuleEditor\SourceOutsideLine.cshtml"
                    
                    VeltaBex.GUI.Dialplan.OutsideLineSelectionModel outsideLineSelection = new OutsideLineSelectionModel()
                    {
                        SelectionID = "source_specificOutsideLine",
                        OutsideLines = Model.OutsideLines,
                        SelectedLine = Model.Source_SpecificOutsideLine
                    };
                
            
            #line default
            #line hidden
            
            #line 34 "..\..\GUI\Views\DialPlan\RuleEditor\SourceOutsideLine.cshtml"
           Write(Html.Partial(DialplanViewConfig.BaseDir + "RuleEditor/OutsideLineSelection.cshtml", outsideLineSelection));
            
            #line default
            #line hidden
            WriteLiteral("\r\n                </div>\r\n            </div>\r\n        </li>\r\n    </ul>\r\n</div>");
        }
    }
}
#pragma warning restore 1591
