/*
 * Base class for server-side script services. It owns one JsEngine and loads the stored script
 * into the engine's code when created and whenever SourceFileChanged is called. GetJavascript
 * lists the engine's classes and prelude for the editor. Subclasses name the file and implement
 * Test. The file is looked up as its name plus ".js" in a Scripts folder beside the content
 * directory.
 */
namespace VelneZa.JsEngine
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    using log4net;

    using VelneZa.GUI;
    using VelneZa.GUI.Models;

    using GarmeNia;
    using GarmeNia.ServiceLocator;

    public abstract class AbstractJavascriptEditorService : IJavascriptEditorGUIService
    {
        private ILocationHelper locationHelper;

        protected JsEngine jsEngine;

        protected ILog logger;

        protected string javascriptSource;

        public abstract string JavascriptSourceFileName { get; }

        /// <summary>
        /// Uses the parent of the content directory. For example, a content directory of
        /// C:\App\Content gives C:\App\Scripts\DialPlanInterceptor.js.
        /// </summary>
        public string JavascriptFileLocation
        {
            get
            {
                return
                    Path.Combine(
                        Directory.GetParent(this.locationHelper.GetContentDirectoryLocation()).FullName,
                        "Scripts",
                        this.JavascriptSourceFileName + ".js");
            }
        }

        protected AbstractJavascriptEditorService()
        {
            this.jsEngine = new JsEngine();
            this.logger = LogManager.GetLogger("JavascriptEngineService");
            this.locationHelper = ServiceLocator.GetService<ILocationHelper>();
            // Runs during base construction, before the subclass constructor body.
            // JavascriptSourceFileName is therefore called at that point and must not depend on
            // fields that the subclass sets.
            this.LoadSourceFile();
        }

        public virtual string GetJavascript()
        {
            var javascriptSource = string.Empty;

            foreach (var @class in this.jsEngine.Classes)
            {
                javascriptSource += @class.ToJsClass();
                javascriptSource += Environment.NewLine;
            }

            javascriptSource += this.jsEngine.AdditionalJavascript;
            javascriptSource += Environment.NewLine;

            return javascriptSource;
        }

        public abstract TestResultModel Test(Dictionary<string, object> values);

        public void SourceFileChanged()
        {
            this.LoadSourceFile();
        }

        private void LoadSourceFile()
        {
            try
            {
                var fileLocation = this.JavascriptFileLocation;

                // A missing file leaves the engine's current code unchanged, so a reload never
                // clears a script already loaded.
                if (!File.Exists(fileLocation))
                {
                    return;
                }

                using (var reader = new StreamReader(fileLocation))
                {
                    this.javascriptSource = reader.ReadToEnd();
                }

                this.jsEngine.JsCode = this.javascriptSource;
            }
            catch (Exception ex)
            {
                // Read errors are logged, not thrown, so a bad file does not stop construction or
                // a reload.
                this.logger.ErrorFormat("Error occured while loading the stored javascript file '{0}': {1}", this.JavascriptSourceFileName, ex.Message);
            }
        }
    }
}
