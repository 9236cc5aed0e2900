namespace VelraVia.GUI.Views
{
    using System.Web.Mvc;

    /// <summary>
    /// The import page: the chosen CSV or XML file is uploaded as it is picked (Scripts/uploadFile.js),
    /// and ImportRequest gets its stored name.
    /// </summary>
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/AddressbookImport.cshtml")]
    public class AddressbookImport : System.Web.Mvc.WebViewPage<dynamic>
    {
        public override void Execute()
        {
            ViewBag.Title = "Import contacts";
            // A page of its own when opened by a link, a part of the page when loaded into it.
            Layout = IsAjax ? null : EltaTor.ViewConfig.Layout;
            WriteLiteral(@"<link href=""/DllResources/VelraVia/GUI/Content/Styles/addressbook.css"" rel=""stylesheet"" type=""text/css"" />

<div id=""importDiv"" class=""hidden importDiv"" title=""Import from file"">
    <ul>
        <li>
            <a href=""#mainImportDiv"">Import from file</a>
        </li>
    </ul>
    <div id=""mainImportDiv"" class=""formContent"">
        <form id=""importForm"" method=""POST"" action=""/AddressbookOperation/ImportRequest"">
            <fieldset>
                <legend>Import file</legend>
                <div>
                    <p>Please select the CSV or XML file whose contacts you want to import into the local addressbook.</p>
                </div>
                <div class=""formValue"">
                    <label for=""importFile"" class=""left""><b>File to import:</b></label>
                    <input type=""file"" id=""importFile"" name=""importFile"" accept="".csv,.xml"" class=""left"" />
                </div>
            </fieldset>
            <fieldset>
                <legend>Example files</legend>
                <div>
                    <p>The first line of a CSV file names the contact fields, separated by semicolons; an XML file holds AddressbookEntry elements. See the examples:</p>
                </div>
                <div class=""formValue"">
                    <a href=""/AddressbookOperation/GetImportExampleCsv"">Example CSV file</a><br />
                    <a href=""/AddressbookOperation/GetImportExampleXml"">Example XML file</a>
                </div>
            </fieldset>
        </form>
    </div>
</div>
<div>
    <input type=""button"" class=""formControlButton"" id=""okButton"" value=""Import"" onclick=""javascript: $('#importForm').submit();"">
    <input type=""button"" class=""formControlButton"" id=""cancelButton"" value=""Cancel"" onclick=""javascript: document.location.href = '/Addressbook/Index';"">
</div>

<script type=""text/javascript"">
    $('#importDiv').tabs();
    $('#importDiv').show();
</script>");
        }
    }
}
