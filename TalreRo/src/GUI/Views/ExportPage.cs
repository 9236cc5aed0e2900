namespace TalreRo.GUI.Views
{
    using System.Collections.Generic;
    using System.Web.Mvc;

    /// <summary>
    /// Exports the jobs of the dialer extension named by the page's "id" in the chosen format, with
    /// the ticked columns, which ExportRequest takes separated by semicolons.
    /// </summary>
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/ExportPage.cshtml")]
    public class ExportPage : System.Web.Mvc.WebViewPage<TalreRo.GUI.ExportModel>
    {
        public override void Execute()
        {
            ViewBag.Title = "Export jobs";
            Layout = IsAjax ? null : EltaTor.ViewConfig.Layout;
            string extensionId = Request.QueryString["id"];

            WriteLiteral("<form id=\"exportForm\" method=\"get\" action=\"/JobGrid/ExportRequest\" onsubmit=\"this.exportColumns.value = $(this).find('.exportColumn:checked').map(function () { return this.value; }).get().join(';');\">\r\n");
            WriteLiteral("    <input type=\"hidden\" name=\"id\" value=\"");
            Write(extensionId);
            WriteLiteral("\" />\r\n    <input type=\"hidden\" name=\"exportColumns\" />\r\n");
            WriteLiteral("    <fieldset>\r\n        <legend>Export format</legend>\r\n        <select name=\"exportFormat\">\r\n");
            foreach (string format in Model.ExportFormats)
            {
                WriteLiteral("            <option value=\"");
                Write(format);
                WriteLiteral("\">");
                Write(format);
                WriteLiteral("</option>\r\n");
            }
            WriteLiteral("        </select>\r\n    </fieldset>\r\n");
            WriteLiteral("    <fieldset>\r\n        <legend>Columns to export</legend>\r\n");
            foreach (KeyValuePair<string, string> column in Model.ExportColumns)
            {
                WriteLiteral("        <label><input type=\"checkbox\" class=\"exportColumn\" checked=\"checked\" value=\"");
                Write(column.Key);
                WriteLiteral("\" /> ");
                Write(column.Value);
                WriteLiteral("</label><br />\r\n");
            }
            WriteLiteral("    </fieldset>\r\n    <input type=\"submit\" value=\"Export\" />\r\n");
            WriteLiteral("    <a href=\"/DialerExtensionDetails/DetailsIndex?subMenu=Jobs&id=");
            Write(extensionId);
            WriteLiteral("\">Cancel</a>\r\n</form>\r\n");
        }
    }
}
