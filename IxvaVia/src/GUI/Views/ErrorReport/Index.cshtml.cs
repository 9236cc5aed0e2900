namespace IxvaVia.GUI.Views.ErrorReport
{
    #line 1 "Index.cshtml"

    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    #line 2 "Index.cshtml"
    using EltaTor;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/ErrorReport/Index.cshtml")]
    public class Index : System.Web.Mvc.WebViewPage<object>
    {
#line hidden

        public Index()
        {
        }
        
        public override void Execute()
        {
ViewBag.Title = "Error Report";
Layout = ViewConfig.Layout;


            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


DefineSection("TabTitle", () => {

WriteLiteral("\r\n");

WriteLiteral("    ");

Write(Html.Raw("Error Report Sending"));

WriteLiteral("\r\n");



}
);

            
            #line default
            #line hidden
WriteLiteral("\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(" src=\"/DllResources/IxvaVia/GUI/Scripts/errorReport.js\"");

WriteLiteral(">\r\n</script>\r\n<link");

WriteLiteral(" rel=\"stylesheet\"");

WriteLiteral(" type=\"text/css\"");

WriteLiteral(" href=\"/DllResources/IxvaVia/GUI/Content/Styles/errorreport.css\"");

WriteLiteral(" />\r\n\r\n<div");

WriteLiteral(" class=\"bgWrapper mainDiv\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"textWrapper\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"rightMargined\"");

WriteLiteral(">\r\n            <h1");

WriteLiteral(" class=\"product\"");

WriteLiteral("><span");

WriteLiteral(" class=\"brand\"");

WriteLiteral(">OZEKI</span><span");

WriteLiteral(" class=\"OPS\"");

WriteLiteral("> Phone System </span><span");

WriteLiteral(" class=\"xe\"");

WriteLiteral(">XE</span></h1>\r\n            <h2>Error Report Sending</h2>\r\n            <p>\r\n                This page can help you send an error report if you experienced any problems related to Ozeki Phone System XE.\r\n            </p>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"errorReportImage\"");

WriteLiteral(" style=\"margin: 0\"");

WriteLiteral(">\r\n        </div>\r\n        <div");

WriteLiteral(" id=\"infoDiv\"");

WriteLiteral(" class=\"left infoDiv\"");

WriteLiteral(">\r\n            <p");

WriteLiteral(" style=\"\"");

WriteLiteral(">\r\n                Before sending an error report, please perform the following steps:\r\n            </p>\r\n            <ol>\r\n                <li>Set the system\'s <a");

WriteLiteral(" href=\"/PreferencesBar/Index\"");

WriteLiteral(">log level</a> state to <b>Debug</b>. This way all log entries will be saved in the" +
" log system.</li>\r\n                <li>Enable the <a");

WriteLiteral(" href=\"/PreferencesBar/Index\"");

WriteLiteral(">network capturing</a> feature. <b>Caution!</b> This feature is only for troub" +
"leshooting purposes, after you are done with the report, <b>disable it!</b> </li>\r\n                <li>Try to reproduce the issue experienced. This way you " +
"can make sure that the data submitted will contain information about the issue. </li>\r\n                <li>Please give a <b>detailed descripti" +
"on</b> about the issue you have experienced in the form above.</li>\r\n            </ol>\r\n            <div");

WriteLiteral(" class=\"clear\"");

WriteLiteral("></div>\r\n            <p><b>Error description:</b></p>\r\n            <textarea");

WriteLiteral(" id=\"problemDescription\"");

WriteLiteral(" class=\"descriptionInput\"");

WriteLiteral(" onkeyup=\"CheckTextAreaLength();\"");

WriteLiteral(" onkeypress=\"CheckTextAreaLength();\"");

WriteLiteral("></textarea>\r\n            <br />\r\n            <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" id=\"generateButton\"");

WriteLiteral(" value=\"Submit\"");

WriteLiteral(" onclick=\"Generate();\"");

WriteLiteral(" class=\"formButtom\"");

WriteLiteral(" />\r\n            <br />\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"hiddenNullHeightDiv\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" id=\"afterGenerationDiv\"");

WriteLiteral(" class=\"popupDiv\"");

WriteLiteral(" title=\"Send Error Report\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" id=\'currentGenerationState\'");

WriteLiteral(" class=\"stateDiv\"");

WriteLiteral("></div>\r\n            </div>\r\n            <div");

WriteLiteral(" id=\"hiddenDivChoose\"");

WriteLiteral(" class=\"hiddenDiv\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"divOptions\"");

WriteLiteral(">\r\n                    <p>Please choose your method of sending the report:</p>\r\n  " +
"                  <p");

WriteLiteral(" class=\"leftMargined\"");

WriteLiteral(">\r\n                        <input");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" name=\"radioMethod\"");

WriteLiteral(" id=\"radioMethod2\"");

WriteLiteral(" checked=\"checked\"");

WriteLiteral(" value=\"Online\"");

WriteLiteral(" onclick=\"LoadSendMethodDiv();\"");

WriteLiteral(">\r\n                        <label");

WriteLiteral(" for=\"radioMethod2\"");

WriteLiteral(">Upload report file automatically</label>\r\n                    </p>\r\n               " +
"     <p");

WriteLiteral(" class=\"leftMargined\"");

WriteLiteral(">\r\n                        <input");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" name=\"radioMethod\"");

WriteLiteral(" id=\"radioMethod1\"");

WriteLiteral(" value=\"Offline\"");

WriteLiteral(" onclick=\"LoadSendMethodDiv();\"");

WriteLiteral(">\r\n                        <label");

WriteLiteral(" for=\"radioMethod1\"");

WriteLiteral(">Save the report file to disk and send manually</label>\r\n                    </p>\r\n  " +
"                  <br />\r\n                </div>\r\n            </div>\r\n            <div");

WriteLiteral(" id=\"hiddenDivOfflineMethod\"");

WriteLiteral(" class=\"hiddenDiv\"");

WriteLiteral(">\r\n                <p>The report file can be downloaded ");

WriteLiteral(" by clicking \'Continue\'.</p>\r\n                <p>The report contains logs and the pro" +
"blem description provided.</p>\r\n                <p>Please send the report file to <a");

WriteLiteral(" href=\"mailto:support@vendor.example?Subject=Error%20Report\"");

WriteLiteral(">support@vendor.example</a>.</p>\r\n            </div>\r\n            <div");

WriteLiteral(" id=\"hiddenDivOnlineMethod\"");

WriteLiteral(" class=\"hiddenDiv\"");

WriteLiteral(">\r\n                <p>By choosing this option Ozeki Phone System XE will upload the" +
" report file automatically.</p>\r\n                <p>The report contains the logs neccessary " +
"to resolve the experienced problem.</p>\r\n                <p>You can start the uploading by c" +
"licking \'Continue\'.</p>\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
