namespace IxvaVia.GUI.Views.SystemStatus
{
    using System;
    using System.CodeDom.Compiler;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.UI;
    using System.Web.WebPages;
    using VeltaBex.SystemStatus;

    [GeneratedCode("RazorGenerator", "2.0.0.0")]
    [PageVirtualPathAttribute("~/GUI/Views/SystemStatus/ProcessStatus.cshtml")]
    public class ProcessStatus : System.Web.Mvc.WebViewPage<VeltaBex.SystemStatus.SystemPreferences>
    {
        public ProcessStatus()
        {
        }

        public override void Execute()
        {

WriteLiteral("<link");
WriteLiteral(" rel=\"stylesheet\"");

WriteLiteral(" type=\"text/css\"");

WriteLiteral(" href=\"/DllResources/IxvaVia/GUI/Content/Styles/systemstatus.css\"");

WriteLiteral(" />\r\n\r\n<div");

WriteLiteral(" class=\"status\"");

WriteLiteral(">\r\n    <h1>PBX Status</h1>\r\n    <div");

WriteLiteral(" class=\"substatus\"");

WriteLiteral(">\r\n        <table");

WriteLiteral(" class=\"statustable\"");

WriteLiteral(">\r\n            <thead>\r\n                <tr");

WriteLiteral(" class=\"thRow\"");

WriteLiteral(">\r\n                    <th");

WriteLiteral(" colspan=\"2\"");

WriteLiteral(">Process status of Ozeki Phone System XE</th>\r\n                </tr>\r\n            </thead>\r\n            <tbody>\r\n                <tr");

WriteLiteral(" class=\"row even\"");

WriteLiteral(">\r\n                    <td>Current CPU usage:</td>\r\n                    <td><b><span");

WriteLiteral(" id=\"proc-cpu\"");

WriteLiteral(">");

            Write(string.Format("{0:0.#}", Model.ProcessCpuUsagePercent));

WriteLiteral("</span>%</b></td>\r\n                </tr>\r\n                <tr");

WriteLiteral(" class=\"row odd\"");

WriteLiteral(">\r\n                    <td>Current Memory usage:</td>\r\n                    <td><b><span");

WriteLiteral(" id=\"proc-mem\"");

WriteLiteral(">");

            Write(Model.ProcessMemoryUsageMb);

WriteLiteral("</span> MB</b></td>\r\n                </tr>\r\n                <tr");

WriteLiteral(" class=\"row even\"");

WriteLiteral(">\r\n                    <td>Total memory:</td>\r\n                    <td>");

            Write(Model.TotalMemoryMb);

WriteLiteral(" MB</td>\r\n                </tr>\r\n                <tr");

WriteLiteral(" class=\"row odd\"");

WriteLiteral(">\r\n                    <td>Free Disk space:</td>\r\n                    <td><b><span");

WriteLiteral(" id=\"proc-disk\"");

WriteLiteral(">");

            Write(Model.FreeDiskSpaceMb);

WriteLiteral("</span> MB</b></td>\r\n                </tr>\r\n                <tr");

WriteLiteral(" class=\"row even\"");

WriteLiteral(">\r\n                    <td>Total disk space:</td>\r\n                    <td>");

            Write(Model.TotalDiskSpaceMb);

WriteLiteral(" MB</td>\r\n                </tr>\r\n            </tbody>\r\n        </table>\r\n    </div" +
">\r\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(" src=\"/DllResources/IxvaVia/GUI/Scripts/systemstatus.js\"");

WriteLiteral("></script>\r\n");

        }
    }
}
