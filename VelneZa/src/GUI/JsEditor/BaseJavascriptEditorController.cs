/*
 * Base MVC controller for a browser editor of a server-side script. Index shows the saved script
 * file, or the subclass default when the file is missing or unreadable, beside the engine's
 * prelude from GetJavascript. Save writes the editor text to that file and then asks the service
 * of type G to reload it. Test sends the form values to the service and returns its result as
 * JSON. Subclasses supply the file name, test view, default script and header, and the constructor
 * creates the G service over WCF. Request validation is off on all three actions, so script text
 * containing angle brackets reaches them.
 */
namespace VelneZa.GUI.JsEditor
{
    using System.IO;
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;

    using VeltaBex;

    using EltaTor;

    public abstract class BaseJavascriptEditorController<G> : BaseController
        where G : class, IJavascriptEditorGUIService
    {
        protected G javascriptEngineGuiService;

        protected abstract string JavascriptSourceFileName { get; }

        protected abstract string TestViewLocation { get; }

        protected abstract string DefaultJavascriptSource { get; }

        protected abstract string Header { get; }

        protected virtual string JavascriptSourcePath
        {
            get
            {
                // The file the engine-side service loads: file name plus ".js" under Scripts in
                // the service's install folder, e.g. "Scripts/DialPlanInterceptor.js".
                return Path.Combine(this.CreateWCFService<VeltaBex.GUI.IPBXGUIService>().GetInstallDirecoryLocation(), "Scripts", this.JavascriptSourceFileName + ".js");
            }
        }

        protected virtual JsEditorLanguage Language
        {
            get
            {
                return JsEditorLanguage.Javascript;
            }
        }

        protected BaseJavascriptEditorController()
        {
            this.javascriptEngineGuiService = this.CreateWCFService<G>();
        }

        [ValidateInput(false)]
        public ActionResult Index()
        {
            var javascriptSourcePath = this.JavascriptSourcePath;

            // Fetched before the file is read. It becomes the reference listing of classes and
            // service instances shown beside the script.
            string javascript = this.javascriptEngineGuiService.GetJavascript();

            // A file that exists but cannot be read falls back to the default script, the same as
            // a missing file.
            if (System.IO.File.Exists(javascriptSourcePath))
            {
                try
                {
                    using (StreamReader reader = new StreamReader(javascriptSourcePath))
                    {
                        return this.View("~/GUI/Views/JsEditor/Index.cshtml", new JsEditorModel(this.TestViewLocation, reader.ReadToEnd(), this.Header, javascript, this.Language));
                    }
                }
                catch
                {
                }
            }

            return this.View("~/GUI/Views/JsEditor/Index.cshtml", new JsEditorModel(this.TestViewLocation, this.DefaultJavascriptSource, this.Header, javascript, this.Language));
        }

        [ValidateInput(false)]
        public void Save(string javascriptSource)
        {
            var javascriptSourcePath = this.JavascriptSourcePath;

            // A failed write is passed on to the caller. The engine is told to reload only after
            // the write completes, and a failed reload is swallowed.
            if (System.IO.File.Exists(javascriptSourcePath))
            {
                System.IO.File.Delete(javascriptSourcePath);
            }

            // Creates the Scripts folder on the first save.
            Directory.CreateDirectory(Path.GetDirectoryName(javascriptSourcePath));
            using (StreamWriter writer = new StreamWriter(javascriptSourcePath, false))
            {
                writer.Write(javascriptSource);
            }

            try
            {
                this.javascriptEngineGuiService.SourceFileChanged();
            }
            catch
            {   
            }
        }

        [ValidateInput(false)]
        public JsonResult Test(FormCollection values)
        {
            // Each posted form field becomes one entry, keyed by its field name, with its string
            // value.
            var testValues = values.AllKeys.ToDictionary(val => val, val => values[val] as object);
            var result = this.javascriptEngineGuiService.Test(testValues);

            if (result == null)
            {
                // A null result from the service is reported as a failure with a fixed message.
                return this.Json(new { Success = false, Result = "Uknown error occured during testing. Please try again." });
            }

            return this.Json(
                new
                {
                    Success = result.Success,
                    Result = result.Result,
                    ConsoleEntries = result.LogEntries
                });
        }
    }
}
