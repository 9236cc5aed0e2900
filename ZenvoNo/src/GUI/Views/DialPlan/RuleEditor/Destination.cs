#pragma warning disable 1591

namespace ZenvoNo.GUI.Views.DialPlan.RuleEditor
{
    #line 2 "..\..\GUI\Views\DialPlan\RuleEditor\Destination.cshtml"
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Xml.Linq;
    
    #line 3 "..\..\GUI\Views\DialPlan\RuleEditor\Destination.cshtml"
    using VeltaBex.Config.DialPlan;
    
    #line default
    #line hidden
    using VeltaBex.GUI;
    
    #line 4 "..\..\GUI\Views\DialPlan\RuleEditor\Destination.cshtml"
    using VeltaBex.GUI.Dialplan;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "1.5.4.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/DialPlan/RuleEditor/Destination.cshtml")]
    public class Destination : System.Web.Mvc.WebViewPage<VeltaBex.GUI.Dialplan.RuleEditorModel>
    {
        public Destination()
        {
        }
        public override void Execute()
        {
            WriteLiteral("\r\n");
            #line 2 "..\..\GUI\Views\DialPlan\RuleEditor\Destination.cshtml"
      
    DestinationType destType = Model.DestinationType;
    var isSendToReception = (destType == DestinationType.Dialed);
    var isSendToMailbox = (destType == DestinationType.VoiceMail);
    var isSendToExtension = (destType == DestinationType.Extension);
    var isSendToExit = (destType == DestinationType.Disconnect);
    var isTransferOut = (destType == DestinationType.OutsideLine);

    string checked_tag = "checked='checked'";

    string rec_checked = isSendToReception ? checked_tag : (string)"";
    string in_checked = isSendToMailbox ? checked_tag : (string)"";
    string ext_checked = isSendToExtension ? checked_tag : (string)"";
    string exit_checked = isSendToExit ? checked_tag : (string)"";
    string out_checked = isTransferOut ? checked_tag : (string)"";

    var dialedType = Model.FilterType == RuleFilterType.Messages ? ("recipient") : ("extension specified by the dialed (or modified) number");
    var exitCallType = Model.FilterType == RuleFilterType.Messages ? ("Drop message") : ("Disconnect call");
    var mailboxCallType = "Send to voicemail";

    #line default
    #line hidden
            WriteLiteral("\r\n<div class=\"extRadioCol\">\r\n    <ul>\r\n        <li>\r\n            <input type=\"radio\" name=\"destinationType\" value=\"");
            
            #line 43 "..\..\GUI\Views\DialPlan\RuleEditor\Destination.cshtml"
                                                          Write(DestinationType.Dialed);
            
            #line default
            #line hidden
            WriteLiteral("\" id=\"dest_dialed\" ");
            
            #line 43 "..\..\GUI\Views\DialPlan\RuleEditor\Destination.cshtml"
                                                                                                          Write(rec_checked);
            
            #line default
            #line hidden
            WriteLiteral(" /> <label for=\"dest_dialed\">Send to ");
            
            #line 43 "..\..\GUI\Views\DialPlan\RuleEditor\Destination.cshtml"
                                                                                                                                    Write(dialedType);
            
            #line default
            #line hidden
            WriteLiteral("</label>\r\n        </li>\r\n        <li>\r\n            <input type=\"radio\" name=\"destinationType\" value=\"");
            
            #line 45 "..\..\GUI\Views\DialPlan\RuleEditor\Destination.cshtml"
                                                          Write(DestinationType.Extension);
            
            #line default
            #line hidden
            WriteLiteral("\" id=\"dest_in\" ");
            
            #line 45 "..\..\GUI\Views\DialPlan\RuleEditor\Destination.cshtml"
                                                                                                          Write(ext_checked);
            
            #line default
            #line hidden
            WriteLiteral(" /> <label for=\"dest_in\">Send to extension:</label>\r\n            <div class=\"params\">\r\n");
            
            #line 47 "..\..\GUI\Views\DialPlan\RuleEditor\Destination.cshtml"
                
                VeltaBex.GUI.Dialplan.ExtensionSelectionModel dstModel = new ExtensionSelectionModel()
                {
                    SelectionID = "destinationExtensions",
                    Extensions = Model.Extensions,
                    SelectedExtension = Model.Destination_SpecificExtension,
                    SelectedExtensionType = Model.Destination_SpecificExtensionType,
                    SelectionIDPrefix = "destinationExtensions."
                };
            
            #line default
            #line hidden
            
            #line 60 "..\..\GUI\Views\DialPlan\RuleEditor\Destination.cshtml"
       Write(Html.Partial(DialplanViewConfig.BaseDir + "RuleEditor/ExtensionSelection.cshtml", dstModel));
            
            #line default
            #line hidden
            WriteLiteral("            </div>\r\n        </li>\r\n        <li>\r\n            <input type=\"radio\" name=\"destinationType\" value=\"");
            
            #line 63 "..\..\GUI\Views\DialPlan\RuleEditor\Destination.cshtml"
                                                          Write(DestinationType.VoiceMail); 
            
            #line default
            #line hidden
            WriteLiteral("\" id=\"dest_vm\" ");
            
            #line 63 "..\..\GUI\Views\DialPlan\RuleEditor\Destination.cshtml"
                                                                                                                    Write(in_checked);
            
            #line default
            #line hidden
            WriteLiteral(" /> <label for=\"dest_vm\">");
            
            #line 63 "..\..\GUI\Views\DialPlan\RuleEditor\Destination.cshtml"
                                                                                                                                               Write(mailboxCallType);
            
            #line default
            #line hidden
            WriteLiteral("</label>\r\n            <div class=\"params\">\r\n");
            
            #line 65 "..\..\GUI\Views\DialPlan\RuleEditor\Destination.cshtml"
                
                ExtensionSelectionModel vmModel = new ExtensionSelectionModel()
                {
                    SelectionID = "Destination_SpecificVoiceMail",
                    Extensions = Model.Extensions,
                    SelectedExtension = Model.Destination_SpecificExtension,
                    SelectedExtensionType = Model.Destination_SpecificExtensionType,
                    AdditionalParameter = Model.Destination_AdditionalParameter,
                    VoiceMailBehaviour = Model.Destination_VoiceMailBehaviour
                };
            
            #line default
            #line hidden
            
            #line 76 "..\..\GUI\Views\DialPlan\RuleEditor\Destination.cshtml"
       Write(Html.Partial(DialplanViewConfig.BaseDir + "RuleEditor/VoiceMailSelection.cshtml", vmModel));
            
            #line default
            #line hidden
            WriteLiteral("            </div>\r\n        </li>\r\n        <li>\r\n            <input type=\"radio\" name=\"destinationType\" value=\"");
            
            #line 79 "..\..\GUI\Views\DialPlan\RuleEditor\Destination.cshtml"
                                                          Write(DestinationType.OutsideLine); 
            
            #line default
            #line hidden
            WriteLiteral("\" id=\"dest_out\" ");
            
            #line 79 "..\..\GUI\Views\DialPlan\RuleEditor\Destination.cshtml"
                                                                                                                    Write(out_checked);
            
            #line default
            #line hidden
            WriteLiteral(" /> <label for=\"dest_out\">Send to outside line:</label>\r\n            <div class=\"params\">\r\n");
            
            #line 81 "..\..\GUI\Views\DialPlan\RuleEditor\Destination.cshtml"
                
                VeltaBex.GUI.Dialplan.OutsideLineSelectionModel outsideLineSelection = new OutsideLineSelectionModel()
                {
                    SelectionID = "destination_specificOutsideLine",
                    OutsideLines = Model.OutsideLines,
                    SelectedLine = Model.Destination_SpecificOutsideLine
                };
            
            #line default
            #line hidden
            
            #line 90 "..\..\GUI\Views\DialPlan\RuleEditor\Destination.cshtml"
       Write(Html.Partial(DialplanViewConfig.BaseDir + "RuleEditor/OutsideLineSelection.cshtml", outsideLineSelection));
            
            #line default
            #line hidden
            WriteLiteral("            </div>\r\n        </li>\r\n        <li>\r\n            <input type=\"radio\" name=\"destinationType\" value=\"");
            
            #line 93 "..\..\GUI\Views\DialPlan\RuleEditor\Destination.cshtml"
                                                          Write(DestinationType.Disconnect);
            
            #line default
            #line hidden
            WriteLiteral("\" id=\"dest_end\" ");
            
            #line 93 "..\..\GUI\Views\DialPlan\RuleEditor\Destination.cshtml"
                                                                                                           Write(exit_checked);
            
            #line default
            #line hidden
            WriteLiteral(" /> <label for=\"dest_end\">");
            
            #line 93 "..\..\GUI\Views\DialPlan\RuleEditor\Destination.cshtml"
                                                                                                                                Write(exitCallType);
            
            #line default
            #line hidden
            WriteLiteral("</label>\r\n        </li>\r\n    </ul>\r\n</div>");
        }
    }
}
#pragma warning restore 1591
