namespace ZenvoNo.GUI.Views.DialPlan.RuleEditor {
    #line 1 "..\..\GUI\Views\DialPlan\RuleEditor\SourceExtensions.cshtml"
    using System;
    
    #line default
    #line hidden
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
    using VeltaBex.Config;
    using VeltaBex.GUI.Dialplan;
    
    #line 3 "..\..\GUI\Views\DialPlan\RuleEditor\SourceExtensions.cshtml"
    using VeltaBex.Config.DialPlan;
    
    #line default
    #line hidden
    
    #line 1 "..\..\GUI\Assembly.cshtml"
    using VeltaBex.GUI;
    
    #line default
    #line hidden
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/DialPlan/RuleEditor/SourceExtensions.cshtml")]
    public class SourceExtensions : System.Web.Mvc.WebViewPage<VeltaBex.GUI.Dialplan.RuleEditorModel> {
        public SourceExtensions() {
        }
        public override void Execute() {
WriteLiteral("\r\n");

 
    var type = Model.SourceType;
    bool any = (type == SourceType.Any),
         spec = (type == SourceType.Extension),
         range = (type == SourceType.Range);
    string EncValue = "checked='checked'";
    string AnyExtension = any ? EncValue : "";
    string SpecificExtension = spec ? EncValue : "";
    string ExtensionRange = range ? EncValue : "";

#line default
#line hidden
WriteLiteral("\r\n\r\n<div");

WriteLiteral(" class=\"extRadioCol\"");

WriteLiteral(">\r\n    <ul>\r\n");

 if ( Model.FilterType != RuleFilterType.Destination) { 
WriteLiteral("            <li>\r\n                <input");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" name=\"sourceType\"");

WriteLiteral(" id=\"caller_anyExt\"");

WriteAttribute("value", Tuple.Create(" value=\"", 798), Tuple.Create("\"", 830)
, Tuple.Create(Tuple.Create("", 806), Tuple.Create<System.Object, System.Int32>(SourceType.Any
, 806), false)
);

WriteLiteral("  ");

      Write(AnyExtension);

WriteLiteral(" /> <label");

WriteLiteral(" for=\"caller_anyExt\"");

WriteLiteral(">Any extension</label>\r\n            </li>\r\n");

 } 
WriteLiteral("        <li>\r\n            <div>\r\n                <input");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" name=\"sourceType\"");

WriteLiteral(" id=\"caller_spec_select\"");

WriteAttribute("value", Tuple.Create(" value=\"", 1040), Tuple.Create("\"", 1069)
, Tuple.Create(Tuple.Create("", 1048), Tuple.Create<System.Object, System.Int32>(SourceType.Extension
, 1048), false)
);

WriteLiteral(" ");

      Write(SpecificExtension);

WriteLiteral(" /> <label");

WriteLiteral(" for=\"caller_spec_select\"");

WriteLiteral(">Specific extension:</label>\r\n                <div");

WriteLiteral(" class=\"params\"");

WriteLiteral(">\r\n");

 ExtensionSelectionModel extModel = new ExtensionSelectionModel {
                        SelectionID = "sourceExtensions",
                        Extensions = Model.Extensions,
                        SelectedExtension = Model.Source_SpecificExtension,
                        SelectedExtensionType = Model.Source_SpecificExtensionType,
                        SelectionIDPrefix = "sourceExtensions.",
                    }; 

      Write(Html.Partial(DialplanViewConfig.BaseDir + "RuleEditor/ExtensionSelection.cshtml", extModel));

WriteLiteral("\r\n                </div>\r\n            </div>\r\n        </li>\r\n");

 if ( Model.FilterType != RuleFilterType.Destination) { 
WriteLiteral("            <li>\r\n                <input");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" name=\"sourceType\"");

WriteLiteral(" id=\"caller_range\"");

WriteAttribute("value", Tuple.Create(" value=\"", 2138), Tuple.Create("\"", 2163)
, Tuple.Create(Tuple.Create("", 2146), Tuple.Create<System.Object, System.Int32>(SourceType.Range
, 2146), false)
);

WriteLiteral(" ");

      Write(ExtensionRange);

WriteLiteral(" /> <label");

WriteLiteral(" for=\"caller_range\"");

WriteLiteral(">Extension range:</label>\r\n                <div");

WriteLiteral(" class=\"params\"");

WriteLiteral(">\r\n                    <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" size=\"12\"");

WriteLiteral(" name=\"Source_ExtensionRangeFrom\"");

WriteLiteral(" id=\"Source_ExtensionRangeFrom\"");

WriteAttribute("value", Tuple.Create(" value=\"", 2383), Tuple.Create("\"", 2423)
, Tuple.Create(Tuple.Create("", 2391), Tuple.Create<System.Object, System.Int32>(Model.Source_ExtensionRangeFrom
, 2391), false)
);

WriteLiteral(" /> - <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" name=\"Source_ExtensionRangeTo\"");

WriteLiteral(" size=\"12\"");

WriteLiteral(" id=\"Source_ExtensionRangeTo\"");

WriteAttribute("value", Tuple.Create(" value=\"", 2518), Tuple.Create("\"", 2556)
, Tuple.Create(Tuple.Create("", 2526), Tuple.Create<System.Object, System.Int32>(Model.Source_ExtensionRangeTo
, 2526), false)
);

WriteLiteral(" />\r\n                </div>\r\n            </li>\r\n");

 } 
WriteLiteral("    </ul>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
