#pragma warning disable 1591

namespace VelneZa.GUI.Views
{
    #line 1 "..\..\GUI\Views\WebsiteButtons.cshtml"
    using System;
    
    #line default
    #line hidden
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 2 "..\..\GUI\Views\WebsiteButtons.cshtml"
    using VelneZa.GUI.ConfigForms.Webphone;
    
    #line default
    #line hidden
    using EltaTor;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/WebsiteButtons.cshtml")]
    public class WebsiteButtons : System.Web.Mvc.WebViewPage<dynamic>
    {
        public WebsiteButtons()
        {
        }
        public override void Execute()
        {
WriteLiteral("<div");

WriteLiteral(" id=\"Websitebutton\"");

WriteLiteral(">\r\n    <ul");

WriteLiteral(" style=\"max-width: 620px;margin-left: 150px\"");

WriteLiteral(">\r\n        <li>\r\n            <div");

WriteLiteral(" class=\"inputDiv\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"leftFloated\"");

WriteLiteral(" id=\"radioList_WebphoneImageType\"");

WriteLiteral(">\r\n\r\n                    <div");

WriteLiteral(" class=\"clearDiv\"");

WriteLiteral(">\r\n                            <table>\r\n                                <tr>\r\n              " +
"                      <td>\r\n");

            
            #line 13 "..\..\GUI\Views\WebsiteButtons.cshtml"
                                            
                                                string isChecked = string.Empty;
                                                if (Model.OriginalModel.WebphoneImageType == ImageType.BuiltIn)
                                                {
                                                    isChecked = "checked=\"checked\"";
                                                }
                                            
            
            #line default
            #line hidden
WriteLiteral("\r\n                                        <input");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" class=\"radio\"");

WriteLiteral(" name=\"WebphoneImageType\"");

WriteLiteral(" value=\"BuiltIn\"");

WriteLiteral(" ");

            
            #line 21 "..\..\GUI\Views\WebsiteButtons.cshtml"
                                      Write(Html.Raw(isChecked));

            
            #line default
            #line hidden
WriteLiteral(" id=\"_1_id_WebphoneImageType\" onclick=\"disableEntity(\'id_WebsiteUrlOnline;id_W" +
"ebsiteUrlOffline;id_DoNotDisplayOfflineImage\')\">\r\n                                    </" +
"td>\r\n                                    <td");

WriteLiteral(" style=\"width: 250px\"");

WriteLiteral(">\r\n                                        <label");

WriteLiteral(" class=\"radioLabel\"");

WriteLiteral(" for=\"_1_id_WebphoneImageType\"");

WriteLiteral(">Use built in operator status display button to display operator availability on" +
" your website. (dimensions: 170x80)</label></td>\r\n                                    <td" +
">\r\n                                        <img");

WriteLiteral(" src=\"/DllResources/VelneZa/GUI/Content/live_help_banner_v4_online.pn" +
"g\"");

WriteLiteral(" class=\"additionalImg\"");

WriteLiteral(" style=\"width: 120px\"");

WriteLiteral(" alt=\"image\"");

WriteLiteral(" id=\"id_WebphoneImageType\"");

WriteLiteral("></td>\r\n                                </tr>\r\n                                <tr>\r\n" +
"                                    <td>\r\n");

            
            #line 32 "..\..\GUI\Views\WebsiteButtons.cshtml"
           
                                               isChecked = Model.OriginalModel.WebphoneImageType == ImageType.BuiltIn ? string.Empty : "checked=\"checked\"";
                                            
            
            #line default
            #line hidden
WriteLiteral(" \r\n\r\n                                        <input");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" class=\"radio\"");

WriteLiteral(" name=\"WebphoneImageType\"");

WriteLiteral(" value=\"Custom\"");

WriteLiteral(" ");

            
            #line 34 "..\..\GUI\Views\WebsiteButtons.cshtml"
                                      Write(Html.Raw(isChecked));

            
            #line default
            #line hidden
WriteLiteral("  id=\"_2_id_WebphoneImageType\" onclick=\"enableEntity(\'id_WebsiteUrlOnline;id_W" +
"ebsiteUrlOffline;id_DoNotDisplayOfflineImage\')\">\r\n                                    </" +
"td>\r\n                                    <td>\r\n                                        <label");

WriteLiteral(" for=\"_2_id_WebphoneImageType\"");

WriteLiteral(" class=\"radioLabel\"");

WriteLiteral(">Custom</label></td>\r\n                                </tr>\r\n                            " +
"</table>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n            <" +
"div");

WriteLiteral(" class=\"clearDiv\"");

WriteLiteral(">\r\n            </div>\r\n        </li>\r\n        <li>\r\n            <div");

WriteLiteral(" class=\"inputDiv\"");

WriteLiteral(">\r\n                <table");

WriteLiteral(" style=\"margin-left: 33px\"");

WriteLiteral(">\r\n                    <tr>\r\n                        <td");

WriteLiteral(" colspan=\"2\"");

WriteLiteral(" style=\"padding-top: 10px\"");

WriteLiteral(">Upload a picture file to display when an operator is available</td>\r\n           " +
"             <td");

WriteLiteral(" rowspan=\"2\"");

WriteLiteral(" style=\"border: 1px solid grey;min-width: 50px\"");

WriteLiteral(">\r\n");

            
            #line 54 "..\..\GUI\Views\WebsiteButtons.cshtml"
                                 if (!String.IsNullOrEmpty(Model.OriginalModel.WebsiteUrlOnline)
                                    &&
                                    Model.OriginalModel.WebphoneImageType == ImageType.Custom)
                                 {
            
            #line default
            #line hidden
WriteLiteral("                                    <img");

            
            #line 64 "..\..\GUI\Views\WebsiteButtons.cshtml"
WriteAttribute("src", Tuple.Create(" src=\"", 3492), Tuple.Create("\"", 3578)
            
            #line 64 "..\..\GUI\Views\WebsiteButtons.cshtml"
         , Tuple.Create(Tuple.Create("", 3498), Tuple.Create<System.Object, System.Int32>(UploadUtility.GetUrlPathFromPhysicalPath(Model.OriginalModel.WebsiteUrlOnline)
            
            #line default
            #line hidden
, 3498), false)
);

WriteLiteral(" style=\"width: 50px\"");

WriteLiteral(" alt=\"online website button\"");

WriteLiteral(" />\r\n");

            
            #line 65 "..\..\GUI\Views\WebsiteButtons.cshtml"
                                 }
            
            #line default
            #line hidden
WriteLiteral("\r\n                        </td>\r\n                    </tr>\r\n                    <tr>\r\n" +
"                        <td>Online picture file (.png):</td>\r\n                        <td>" +
"\r\n                            <input");

WriteLiteral(" type=\"file\"");

WriteLiteral(" name=\"WebsiteUrlOnline\"");

WriteLiteral(" class=\"\"");

WriteLiteral(" id=\"id_WebsiteUrlOnline\"");

WriteLiteral(" disabled=\"disabled\"");

WriteLiteral(">\r\n                        </td>\r\n                    </tr>\r\n                    <tr>\r\n  " +
"                      <td");

WriteLiteral(" colspan=\"2\"");

WriteLiteral(">Upload a picture file to display when no operators are available</td>\r\n         " +
"               <td");

WriteLiteral(" rowspan=\"2\"");

WriteLiteral(" style=\"border: 1px solid grey;min-width: 50px\"");

WriteLiteral(">\r\n");

            
            #line 73 "..\..\GUI\Views\WebsiteButtons.cshtml"
                                 if (!String.IsNullOrEmpty(Model.OriginalModel.WebsiteUrlOffline)
                                    &&
                                    Model.OriginalModel.WebphoneImageType == ImageType.Custom)
                                 {
            
            #line default
            #line hidden
WriteLiteral("                                    <img");

            
            #line 83 "..\..\GUI\Views\WebsiteButtons.cshtml"
WriteAttribute("src", Tuple.Create(" src=\"", 4552), Tuple.Create("\"", 4639)
            
            #line 83 "..\..\GUI\Views\WebsiteButtons.cshtml"
         , Tuple.Create(Tuple.Create("", 4558), Tuple.Create<System.Object, System.Int32>(UploadUtility.GetUrlPathFromPhysicalPath(Model.OriginalModel.WebsiteUrlOffline)
            
            #line default
            #line hidden
, 4558), false)
);

WriteLiteral(" style=\"width: 50px\"");

WriteLiteral(" alt=\"offline website button\"");

WriteLiteral(" />\r\n");

            
            #line 84 "..\..\GUI\Views\WebsiteButtons.cshtml"
                                 }
            
            #line default
            #line hidden
WriteLiteral("\r\n                        </td>\r\n                    </tr>\r\n                    <tr>\r\n" +
"                        <td>Offline picture file (.png):</td>\r\n                        <td>" +
"\r\n                            <input");

WriteLiteral(" type=\"file\"");

WriteLiteral(" name=\"WebsiteUrlOffline\"");

WriteLiteral(" class=\"\"");

WriteLiteral(" id=\"id_WebsiteUrlOffline\"");

WriteLiteral(" disabled=\"disabled\"");

WriteLiteral(">\r\n                        </td>\r\n                    </tr>\r\n                    <tr>\r\n  " +
"                      <td");

WriteLiteral(" colspan=\"2\"");

WriteLiteral(">\r\n                            <label");

WriteLiteral(" style=\"min-width: 0\"");

WriteLiteral(" for=\"id_DoNotDisplayOfflineImage\"");

WriteLiteral(">Do not display offline image:</label>\r\n                            \r\n");

            
            #line 94 "..\..\GUI\Views\WebsiteButtons.cshtml"
                            
                                string isCheckedParam = Model.OriginalModel.DoNotDisplayOfflineImage ? "checked=\"checked\"" : string.Empty;
                            
            
            #line default
            #line hidden
WriteLiteral("\r\n                            <input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" disabled=\"disabled\"");

WriteLiteral(" ");

            
            #line 96 "..\..\GUI\Views\WebsiteButtons.cshtml"
                       Write(Html.Raw(isCheckedParam));

            
            #line default
            #line hidden
WriteLiteral(" name=\"DoNotDisplayOfflineImage\" class=\"checkbox\" id=\"id_DoNotDisplayOfflineImag" +
"e\">\r\n                            <img");

WriteLiteral(" src=\"/Content/_images/help.png\"");

WriteLiteral(" class=\"descriptionImage\"");

WriteLiteral(" alt=\"Do not display webphone image if no operator is on-line.\"");

WriteLiteral(" title=\"Do not display webphone image if no operator is on-line.\"");

WriteLiteral(">\r\n                        </td>\r\n                    </tr>\r\n                </table>\r" +
"\n            </div>\r\n            <div");

WriteLiteral(" class=\"clearDiv\"");

WriteLiteral(">\r\n            </div>\r\n        </li>\r\n    </ul>\r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
