namespace VelneZa.GUI.Views.JsEditor
{
    using System.Web.Mvc.Html;
    using EltaTor;
    using VelneZa.GUI.JsEditor;

    /// <summary>
    /// The script editor page of a BaseJavascriptEditorController. The classes
    /// and instances the engine puts before the script are shown read-only; Save posts the script to the
    /// controller's Save action (which writes the file), and the test form (TestViewLocation) posts it to Test.
    /// </summary>
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/JsEditor/Index.cshtml")]
    public class Index : System.Web.Mvc.WebViewPage<JsEditorModel>
    {
        public override void Execute()
        {
            ViewBag.Title = Model.Header;
            Layout = ViewConfig.Layout;
            WriteLiteral("<h2>"); Write(Model.Header); WriteLiteral("</h2>\r\n<pre id=\"jsPrelude\">"); Write(Model.Javascript);
            WriteLiteral("</pre>\r\n<form id=\"jsEditorForm\" onsubmit=\"var x = new XMLHttpRequest(); x.open('POST', '"); Write(Url.Action("Save"));
            WriteLiteral("'); x.onload = function () { document.getElementById('jsSaved').textContent = x.status == 200 ? 'Saved' : 'Not saved'; }; x.send(new FormData(this)); return false;\">\r\n<textarea id=\"javascriptSource\" name=\"javascriptSource\" rows=\"25\" cols=\"120\">");
            Write(Model.JavascriptSource);
            WriteLiteral("</textarea>\r\n<br /><input type=\"submit\" value=\"Save\" /> <span id=\"jsSaved\"></span>\r\n</form>\r\n");
            Write(Html.Partial(Model.TestViewLocation));
        }
    }
}
