namespace TalreRo.GUI.Views
{
    using System.Web.Mvc;

    /// <summary>
    /// Imports jobs into the dialer extension named by the page's "id": the chosen file is uploaded
    /// as it is picked (Scripts/uploadFile.js), and ImportRequest gets its stored name.
    /// </summary>
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/ImportPage.cshtml")]
    public class ImportPage : System.Web.Mvc.WebViewPage<dynamic>
    {
        public override void Execute()
        {
            ViewBag.Title = "Import jobs";
            Layout = IsAjax ? null : EltaTor.ViewConfig.Layout;
            string extensionId = Request.QueryString["id"];

            WriteLiteral("<form id=\"importForm\" method=\"post\" action=\"/JobGrid/ImportRequest\">\r\n");
            WriteLiteral("    <fieldset>\r\n        <legend>Import jobs from file</legend>\r\n");
            WriteLiteral("        <p>A TXT file holds one phone number a line; a CSV file has a header line with a PhoneNumber column, the other columns become parameters of the job; an XML file is one that the export made.</p>\r\n");
            WriteLiteral("        <input type=\"hidden\" name=\"importExtensionId\" value=\"");
            Write(extensionId);
            WriteLiteral("\" />\r\n");
            WriteLiteral("        <p><label for=\"importFile\">File to import:</label> <input type=\"file\" id=\"importFile\" name=\"importFile\" accept=\".txt,.csv,.xml\" /></p>\r\n");
            WriteLiteral("        <p><input type=\"checkbox\" id=\"clearExisting\" name=\"clearExisting\" value=\"true\" /> <label for=\"clearExisting\">Remove the existing jobs first</label></p>\r\n");
            WriteLiteral("    </fieldset>\r\n    <input type=\"submit\" value=\"Import\" />\r\n");
            WriteLiteral("    <a href=\"/DialerExtensionDetails/DetailsIndex?subMenu=Jobs&id=");
            Write(extensionId);
            WriteLiteral("\">Cancel</a>\r\n</form>\r\n");
        }
    }
}
