namespace RennoMex.GUI.Views
{
    using System.CodeDom.Compiler;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.WebPages;
    
    #line 2 "..\..\GUI\Views\VoiceMailAdvanced.cshtml"
    using RennoMex;
    
    #line default
    #line hidden
    
    #line 3 "..\..\GUI\Views\VoiceMailAdvanced.cshtml"
    using RennoMex.GUI;
    
    #line default
    #line hidden
    
    #line 4 "..\..\GUI\Views\VoiceMailAdvanced.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\GUI\Views\VoiceMailAdvanced.cshtml"
    
    #line default
    #line hidden
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    
    #line 6 "..\..\GUI\Views\VoiceMailAdvanced.cshtml"
    
    #line default
    #line hidden
    
    #line 7 "..\..\GUI\Views\VoiceMailAdvanced.cshtml"
    
    #line default
    #line hidden
    using System.Web.UI.WebControls;
    
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/VoiceMailAdvanced.cshtml")]
    [GeneratedCodeAttribute("RazorGenerator", "1.5.4.0")]
    public class VoiceMailAdvanced : System.Web.Mvc.WebViewPage<dynamic>
    {
#line hidden
        
        public VoiceMailAdvanced()
        {
        }
        public override void Execute()
        {
            
            #line 10 "..\..\GUI\Views\VoiceMailAdvanced.cshtml"
            
              string checkedStr = string.Empty;
              string editGartatorStyle = string.Empty;
            
            #line default
            #line hidden
            WriteLiteral("\r\n<div id=\"Recordingbehaviour\">\r\n    <label class=\"descriptionLabel\">The recording behaviour specifies how the voicemail reacts when someone wants to leave a message.</label>\r\n    <ul>\r\n        <li>\r\n            <div class=\"inputDiv\">\r\n                <div class=\"label_wrapper\">\r\n                    <label for=\"radioList_RecordGartator\">\r\n                        <span>Recording behaviour:</span>\r\n                    </label>\r\n                </div>\r\n                <div class=\"leftFloated\" id=\"radioList_RecordGartator\">\r\n                    <div class=\"clearDiv\">\r\n                        <p>\r\n");
            
            #line 27 "..\..\GUI\Views\VoiceMailAdvanced.cshtml"
                               checkedStr = Model.OriginalModel.RecordBehaviour == VeltaBex.Config.Voicemail.VoiceMailBehaviour.Default ? "checked='checked'" : string.Empty;
            
            #line default
            #line hidden
            WriteLiteral("\r\n                            <input type=\"radio\" class=\"radio\" name=\"RecordBehaviour\" ");
            
            #line 29 "..\..\GUI\Views\VoiceMailAdvanced.cshtml"
                                                                                                 Write(checkedStr);
            
            #line default
            #line hidden
            WriteLiteral(" value=\"Default\" id=\"_1_id_RecordGartator\">\r\n                            <label for=\"_1_id_RecordGartator\" class=\"radioLabel\">Default behaviour</label>\r\n                        </p>\r\n                    </div>\r\n                    <div class=\"clearDiv\">\r\n                        <p>\r\n");
            
            #line 34 "..\..\GUI\Views\VoiceMailAdvanced.cshtml"
                               checkedStr = Model.OriginalModel.RecordBehaviour == VeltaBex.Config.Voicemail.VoiceMailBehaviour.Custom ? "checked='checked'" : string.Empty;
            
            #line default
            #line hidden
            WriteLiteral("                            <input type=\"radio\" class=\"radio\" name=\"RecordBehaviour\" ");
            
            #line 36 "..\..\GUI\Views\VoiceMailAdvanced.cshtml"
                                                                                                 Write(checkedStr);
            
            #line default
            #line hidden
            WriteLiteral(" value=\"Custom\" id=\"_2_id_RecordGartator\">\r\n                            <label for=\"_2_id_RecordGartator\" class=\"radioLabel\">Custom behaviour</label>\r\n                        </p>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n            <div class=\"clearDiv\">\r\n            </div>\r\n        </li>\r\n    </ul>\r\n\r\n");
            
            #line 46 "..\..\GUI\Views\VoiceMailAdvanced.cshtml"
      editGartatorStyle = string.IsNullOrEmpty(checkedStr) ? "hidden" : string.Empty;
            
            #line default
            #line hidden
            WriteLiteral("\r\n    <ul id=\"recordingBehaviourCustom\" class=\"");
            
            #line 48 "..\..\GUI\Views\VoiceMailAdvanced.cshtml"
                                       Write(editGartatorStyle);
            
            #line default
            #line hidden
            WriteLiteral("\">\r\n        <li>\r\n            <div class=\"inputDiv\">\r\n                <div class=\"label_wrapper\">\r\n                    <label for=\"id_RecordGartator\">\r\n                        <span>Record GartaTor:</span>\r\n                    </label>\r\n                </div>\r\n                <textarea name=\"RecordGartator\" class=\"textArea\" style=\"width: 550px;height: 200px\" id=\"id_RecordGartator\">");
            
            #line 56 "..\..\GUI\Views\VoiceMailAdvanced.cshtml"
                                                                                                                             Write(Model.OriginalModel.RecordGartator);
            
            #line default
            #line hidden
            WriteLiteral("</textarea>\r\n            </div>\r\n            <div class=\"clearDiv\">\r\n            </div>\r\n        </li>\r\n    </ul>\r\n</div>\r\n\r\n");
            
            #line 63 "..\..\GUI\Views\VoiceMailAdvanced.cshtml"
Write(Html.Raw("</fieldset>"));

            
            #line default
            #line hidden
            WriteLiteral(@"

<div id=""PlayBehaviour"">
    <fieldset>
        <legend>Play behaviour</legend>
        <label class=""descriptionLabel"">The play behaviour specifies how the voicemail reacts when someone wants to listen to the messages left on the voicemail.</label>
        <ul>
            <li>
                <div class=""inputDiv"">
                    <div class=""label_wrapper"">
                        <label for=""playList_RecordGartator"">
                            <span>Play behaviour:</span>
                        </label>
                    </div>
                    <div class=""leftFloated"" id=""playList_RecordGartator"">
                        <div class=""clearDiv"">
                            <p>
");
            
            #line 81 "..\..\GUI\Views\VoiceMailAdvanced.cshtml"
                                   checkedStr = Model.OriginalModel.PlayBehaviour == VeltaBex.Config.Voicemail.VoiceMailBehaviour.Default ? "checked='checked'" : string.Empty;
            
            #line default
            #line hidden
            WriteLiteral("\r\n                                <input type=\"radio\" class=\"radio\" name=\"PlayBehaviour\" ");
            
            #line 83 "..\..\GUI\Views\VoiceMailAdvanced.cshtml"
                                                                                                     Write(checkedStr);
            
            #line default
            #line hidden
            WriteLiteral(" value=\"Default\" id=\"_1_id_PlayGartator\">\r\n                                <label for=\"_1_id_PlayGartator\" class=\"radioLabel\">Default Behaviour</label>\r\n                            </p>\r\n                        </div>\r\n                        <div class=\"clearDiv\">\r\n                            <p>\r\n");
            
            #line 88 "..\..\GUI\Views\VoiceMailAdvanced.cshtml"
                                   checkedStr = Model.OriginalModel.PlayBehaviour == VeltaBex.Config.Voicemail.VoiceMailBehaviour.Custom ? "checked='checked'" : string.Empty;
            
            #line default
            #line hidden
            WriteLiteral("                                <input type=\"radio\" class=\"radio\" name=\"PlayBehaviour\" ");
            
            #line 90 "..\..\GUI\Views\VoiceMailAdvanced.cshtml"
                                                                                                     Write(checkedStr);
            
            #line default
            #line hidden
            WriteLiteral(" value=\"Custom\" id=\"_2_id_PlayGartator\">\r\n                                <label for=\"_2_id_PlayGartator\" class=\"radioLabel\">Custom behaviour</label>\r\n                            </p>\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n                <div class=\"clearDiv\">\r\n                </div>\r\n            </li>\r\n        </ul>\r\n\r\n");
            
            #line 101 "..\..\GUI\Views\VoiceMailAdvanced.cshtml"
                              editGartatorStyle = string.IsNullOrEmpty(checkedStr) ? "hidden" : string.Empty;
            
            #line default
            #line hidden
            WriteLiteral("\r\n        <ul id=\"playBehaviourCustom\" class=\"");
            
            #line 102 "..\..\GUI\Views\VoiceMailAdvanced.cshtml"
                                                     Write(editGartatorStyle);
            
            #line default
            #line hidden
            WriteLiteral("\">\r\n            <li>\r\n                <div class=\"inputDiv\">\r\n                    <div class=\"label_wrapper\">\r\n                        <label for=\"id_PlayGartator\">\r\n                            <span>Play GartaTor:</span>\r\n                        </label>\r\n                    </div>\r\n                    <textarea name=\"PlayGartator\" class=\"textArea\" style=\"width: 550px;height: 200px\" id=\"id_PlayGartator\">");
            
            #line 110 "..\..\GUI\Views\VoiceMailAdvanced.cshtml"
                                                                                                                         Write(Model.OriginalModel.PlayGartator);
            
            #line default
            #line hidden
            WriteLiteral("</textarea>\r\n                </div>\r\n                <div class=\"clearDiv\">\r\n                </div>\r\n            </li>\r\n        </ul>\r\n    </fieldset>\r\n</div>\r\n");
        }
    }
}
#pragma warning restore 1591
