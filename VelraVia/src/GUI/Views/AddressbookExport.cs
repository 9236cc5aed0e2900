namespace VelraVia.GUI.Views
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/AddressbookExport.cshtml")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    public class AddressbookExport : System.Web.Mvc.WebViewPage<VelraVia.GUI.Models.AddressbookExportPageModel>
    {
public AddressbookExport()
        {
        }
        public override void Execute()
        {

WriteLiteral("<link");

WriteLiteral(" href=\"/DllResources/VelraVia/GUI/Content/Styles/addressbook.css\"");

WriteLiteral(" rel=\"stylesheet\"");

WriteLiteral(" type=\"text/css\"");

WriteLiteral(" />\r\n<script");

WriteLiteral(" src=\"/DllResources/VelraVia/GUI/Scripts/operation.js\"");

WriteLiteral("></script>\r\n\r\n<div");

WriteLiteral(" id=\"exportDiv\"");

WriteLiteral(" class=\"hidden importDiv\"");

WriteLiteral(" title=\"Export to file\"");

WriteLiteral(">\r\n    <ul>\r\n        <li>\r\n            <a");

WriteLiteral(" href=\"#mainExportDiv\"");

WriteLiteral(">Export to file</a>\r\n        </li>\r\n    </ul>\r\n    <div");

WriteLiteral(" id=\"mainExportDiv\"");

WriteLiteral(" class=\"formContent\"");

WriteLiteral(">\r\n        <form");

WriteLiteral(" id=\"exportForm\"");

WriteLiteral(" method=\"POST\"");

WriteLiteral(" action=\"/AddressbookOperation/ExportRequest\"");

WriteLiteral(">\r\n            <fieldset>\r\n                <legend>Export format</legend>\r\n     " +
"           <div>\r\n                    <p>Please select the format in which you want to ex" +
"port the current contact list.</p>\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"formValue\"");

WriteLiteral(">\r\n                    <label");

WriteLiteral(" for=\"selectedFormat\"");

WriteLiteral(" class=\"left\"");

WriteLiteral("><b>Export format:</b></label>\r\n                    <select");

WriteLiteral(" id=\"selectedFormat\"");

WriteLiteral(" name=\"exportFormat\"");

WriteLiteral(" class=\"left formatSelect\"");

WriteLiteral(">\r\n");

 foreach (string fileType in Model.AddressbookFileTypes.Where(f => f != "Json")) {

WriteLiteral("                            <option");

WriteAttribute("value", Tuple.Create(" value=\"", 1240), Tuple.Create("\"", 1255)
            
            #line 22 "../../GUI/Views/AddressbookExport.cshtml"
, Tuple.Create(Tuple.Create("", 1248), Tuple.Create<System.Object, System.Int32>(fileType
            
            #line default
            #line hidden
, 1248), false)
);

WriteLiteral(">");


            
            #line 22 "../../GUI/Views/AddressbookExport.cshtml"
                                     Write(fileType);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n");

 } 

WriteLiteral("                    </select>\r\n                </div>\r\n            </fieldset>\r\n  " +
"          <fieldset>\r\n                <legend>Provider sources</legend>\r\n                " +
"<div>\r\n                    <p>Please select the provider sources from where you would" +
" like to export your contacts.</p>\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"formValue\"");

WriteLiteral(">\r\n");

 foreach (KeyValuePair<string, string> pair in Model.ProviderList) {

WriteLiteral("                        <input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" name=\"providers\"");

WriteLiteral(" checked=\"checked\"");

WriteAttribute("value", Tuple.Create(" value=\"", 1830), Tuple.Create("\"", 1851)
            
            #line 30 "../../GUI/Views/AddressbookExport.cshtml"
, Tuple.Create(Tuple.Create("", 1838), Tuple.Create<System.Object, System.Int32>(pair.Key
            
            #line default
            #line hidden
, 1838), false)
);

WriteAttribute("id", Tuple.Create(" id=\"", 1852), Tuple.Create("\"", 1870)
            
            #line 30 "../../GUI/Views/AddressbookExport.cshtml"
               , Tuple.Create(Tuple.Create("", 1857), Tuple.Create<System.Object, System.Int32>(pair.Key
            
            #line default
            #line hidden
, 1857), false)
);

WriteLiteral("/>\r\n");

WriteLiteral("                        <label");

WriteAttribute("for", Tuple.Create(" for=\"", 1905), Tuple.Create("\"", 1924)
            
            #line 31 "../../GUI/Views/AddressbookExport.cshtml"
, Tuple.Create(Tuple.Create("", 1911), Tuple.Create<System.Object, System.Int32>(pair.Key
            
            #line default
            #line hidden
, 1911), false)
);

WriteLiteral(" class=\"formValueLabel\"");

WriteLiteral("><b>");


            
            #line 31 "../../GUI/Views/AddressbookExport.cshtml"
                                                    Write(pair.Value);

            
            #line default
            #line hidden
WriteLiteral("</b></label>\r\n");

WriteLiteral("                        <br />\r\n");

 } 

WriteLiteral("                </div>\r\n            </fieldset>\r\n        </form>\r\n    </div>\r\n</div>\r\n" +
"<div>\r\n    <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"formControlButton\"");

WriteLiteral(" id=\"okButton\"");

WriteLiteral(" value=\"Export\"");

WriteLiteral(" onclick=\"javascript: ExportHelper.startExport();\"");

WriteLiteral(">\r\n    <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"formControlButton\"");

WriteLiteral(" id=\"cancelButton\"");

WriteLiteral(" value=\"Cancel\"");

WriteLiteral(" onclick=\"javascript: document.location.href = \'/Addressbook/Index\';\"");

WriteLiteral(">\r\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    $(\'#exportDiv\').tabs();\r\n    $(\'#exportDiv\').show();\r\n</script>");

        }
    }
}
#pragma warning restore 1591
