#pragma warning disable 1591

namespace TalreRo.GUI.Views
{
    #line 1 "..\..\GUI/Global.cs"
using System;

#line default
#line hidden
    #line 2 "..\..\GUI/Global.cs"

#line default
#line hidden
    #line 3 "..\..\GUI/Global.cs"

#line default
#line hidden
    #line 4 "..\..\GUI/Global.cs"
using System.Web;

#line default
#line hidden
    #line 5 "..\..\GUI/Global.cs"
using VeltaBex.Helpers;

#line default
#line hidden
    #line 6 "..\..\GUI/Global.cs"

#line default
#line hidden
    #line 7 "..\..\GUI/Global.cs"
using VeltaBex.GUI;

#line default
#line hidden
    #line 8 "..\..\GUI/Global.cs"

#line default
#line hidden
    
    #line 1 "..\..\GUI/Views/AvailableExtensions.cshtml"

#line default
#line hidden
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using TalreRo;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/AvailableExtensions.cshtml")]
    public class AvailableExtensions : System.Web.Mvc.WebViewPage<dynamic>
    {
public AvailableExtensions()
        {
        }
        public override void Execute()
        {

WriteLiteral("<link");

WriteLiteral(" href=\"/DllResources/ZenvoNo/GUI/Content/sipdetails.css\"");

WriteLiteral(" rel=\"stylesheet\"");

WriteLiteral(" type=\"text/css\"");

WriteLiteral(" />\r\n<link");

WriteLiteral(" href=\"/DllResources/ZenvoNo/GUI/Content/acldetails.css\"");

WriteLiteral(" rel=\"stylesheet\"");

WriteLiteral(" type=\"text/css\"");

WriteLiteral(" />\r\n\r\n");

WriteLiteral("\r\n<li>\r\n    <div");

WriteLiteral(" class=\"inputDiv\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"label_wrapper\"");

WriteLiteral(">\r\n            <label");

WriteLiteral(" for=\"id_DialerBehaviour\"");

WriteLiteral(">Dialer behaviour:</label>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"leftFloated\"");

WriteLiteral(" id=\"radioList_DialerBehaviour\"");

WriteLiteral(">\r\n            \r\n");

    
    #line 34 "..\..\GUI/Views/AvailableExtensions.cshtml"
              
                string isChecked = string.Empty;
            
    
    #line default
    #line hidden
WriteLiteral("\r\n\r\n            <div");

WriteLiteral(" class=\"clearDiv\"");

WriteLiteral(">\r\n                <p>\r\n");

    
    #line 38 "..\..\GUI/Views/AvailableExtensions.cshtml"
                isChecked = Model.OriginalModel.DialerBehaviour == DialerBehaviour.TransferToExtension ? "checked='checked'" : string.Empty;

    
    #line default
    #line hidden
WriteLiteral("\r\n\r\n                    <input");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" class=\"radio\"");

WriteLiteral(" ");

            
            #line 40 "..\..\GUI/Views/AvailableExtensions.cshtml"
                                                                Write(isChecked);

            
            #line default
            #line hidden
WriteLiteral(" name=\"DialerBehaviour\"");

WriteLiteral(" value=\"TransferToExtension\"");

WriteLiteral(" id=\"_1_id_DialerBehaviour\"");

WriteLiteral(@" onclick=""EnableCurrentRadioEntity('DialerBehaviour', 'id_SelectedAgents'); hideOrShowGartatorDiv();"">
                    <label");

WriteLiteral(" for=\"_1_id_DialerBehaviour\"");

WriteLiteral(" class=\"radioLabel\"");

WriteLiteral(">Transfer to an available extension</label>\r\n                    <img");

WriteLiteral(" src=\"/Content/_images/help.png\"");

WriteLiteral(" class=\"descriptionImage\"");

WriteLiteral(" alt=\"The extension will transfer the call to one of the available extensions (specifie" +
"d above) once the call has been successfully created.\"");

WriteLiteral(" title=\"The extension will transfer the call to one of the available extensions (speci" +
"fied above) once the call has been successfully created.\"");

WriteLiteral(">\r\n                </p>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"clearDiv\"");

WriteLiteral(">\r\n                <p>\r\n");

    
    #line 48 "..\..\GUI/Views/AvailableExtensions.cshtml"
                isChecked = Model.OriginalModel.DialerBehaviour == DialerBehaviour.PlayAudio ? "checked='checked'" : string.Empty;

    
    #line default
    #line hidden
WriteLiteral("\r\n\r\n                    <input");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" class=\"radio\"");

WriteLiteral(" ");

            
            #line 52 "..\..\GUI/Views/AvailableExtensions.cshtml"
                                                                Write(isChecked);

            
            #line default
            #line hidden
WriteLiteral(" name=\"DialerBehaviour\"");

WriteLiteral(" value=\"PlayAudio\"");

WriteLiteral(" id=\"_2_id_DialerBehaviour\"");

WriteLiteral(@" onclick=""EnableCurrentRadioEntity('DialerBehaviour', 'id_SelectedAudioFile'); hideOrShowGartatorDiv();"">
                    <label");

WriteLiteral(" for=\"_2_id_DialerBehaviour\"");

WriteLiteral(" class=\"radioLabel\"");

WriteLiteral(">Play an audio file:</label>\r\n");

WriteLiteral("                    <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"additionalTextbox\"");

WriteLiteral(" readonly=\"readonly\"");

WriteLiteral(" id=\"id2_SelectedAudioFile\"");

WriteAttribute("value", Tuple.Create(" value=\"", 2838), Tuple.Create("\"", 2884)
, Tuple.Create(Tuple.Create("", 2846), Tuple.Create<System.Object, System.Int32>(Model.OriginalModel.SelectedAudioFile
, 2846), false)
);

WriteLiteral("/>\r\n                    <input");

WriteLiteral(" type=\"file\"");

WriteLiteral(" class=\"additionalUpload\"");

WriteLiteral(" name=\"SelectedAudioFile\"");

WriteLiteral(" id=\"id_SelectedAudioFile\"");

WriteLiteral(" style=\"width: 160px\"");

WriteLiteral(">\r\n                    <img");

WriteLiteral(" src=\"/Content/_images/help.png\"");

WriteLiteral(" class=\"descriptionImage\"");

WriteLiteral(" alt=\"The extension will play in the specified audio file to the called party.\"");

WriteLiteral(" title=\"The extension will play in the specified audio file to the called party.\"");

WriteLiteral(">\r\n                </p>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"clearDiv\"");

WriteLiteral(">\r\n                <p>              \r\n");

    
    #line 62 "..\..\GUI/Views/AvailableExtensions.cshtml"
                isChecked = Model.OriginalModel.DialerBehaviour == DialerBehaviour.CustomGartator || Model.OriginalModel.DialerBehaviour == DialerBehaviour.CustomGartatorWithAgent ? "checked='checked'" : string.Empty;

    
    #line default
    #line hidden
WriteLiteral("\r\n\r\n                    <input");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" class=\"radio\"");

WriteLiteral(" ");

            
            #line 66 "..\..\GUI/Views/AvailableExtensions.cshtml"
                                                                Write(isChecked);

            
            #line default
            #line hidden
WriteLiteral(" name=\"DialerBehaviour\"");

WriteLiteral(" value=\"CustomGartator\"");

WriteLiteral(" id=\"_3_id_DialerBehaviour\"");

WriteLiteral(@" onclick=""EnableCurrentRadioEntity('DialerBehaviour', '_3_id_DialerBehaviour'); hideOrShowGartatorDiv();"">
                    <label");

WriteLiteral(" for=\"_3_id_DialerBehaviour\"");

WriteLiteral(" class=\"radioLabel\"");

WriteLiteral(">Use a custom GartaTor script</label>\r\n                    <img");

WriteLiteral(" src=\"/Content/_images/help.png\"");

WriteLiteral(" class=\"descriptionImage\"");

WriteLiteral(" alt=\"You can specify a custom GartaTor script which will be executed once the call has bee" +
"n created. You can use the \'$agent\' parameter to transfer to a specified availabl" +
"e agent.\"");

WriteLiteral(" title=\"You can specify a custom GartaTor script which will be executed once the call has" +
" been created. You can use the \'$agent\' parameter to transfer to a specified ava" +
"ilable agent.\"");

WriteLiteral(">\r\n                </p>\r\n            </div>\r\n        </div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"clearDiv\"");

WriteLiteral(">\r\n    </div>\r\n</li>\r\n<li>\r\n");

    
    #line 76 "..\..\GUI/Views/AvailableExtensions.cshtml"
      
        string isHidden = "";   
        if (Model.OriginalModel.DialerBehaviour.ToString() != "CustomGartator") isHidden += "hidden";
    
    
    #line default
    #line hidden
WriteLiteral("\r\n    <div");

WriteAttribute("class", Tuple.Create(" class=\"", 4771), Tuple.Create("\"", 4800)
, Tuple.Create(Tuple.Create("", 4779), Tuple.Create("inputDiv", 4779), true)
, Tuple.Create(Tuple.Create(" ", 4787), Tuple.Create<System.Object, System.Int32>(isHidden
, 4788), false)
);

WriteLiteral(" id=\"gartatorDiv\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"label_wrapper\"");

WriteLiteral(">\r\n            <label");

WriteLiteral(" for=\"id_CustomGartator\"");

WriteLiteral(">Custom GartaTor:</label>\r\n        </div>\r\n        <textarea");

WriteLiteral(" name=\"GartatorScript\"");

WriteLiteral(" class=\"textArea\"");

WriteLiteral(" id=\"id_GartatorScript\"");

WriteLiteral(" style=\"min-height: 200px;width: 500px\"");

WriteLiteral(">");

        Write(Model.OriginalModel.GartatorScript);

WriteLiteral("</textarea>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"clearDiv\"");

WriteLiteral(">\r\n    </div>\r\n</li>\r\n\r\n");

WriteLiteral("\r\n");

}
    }
}
#pragma warning restore 1591
