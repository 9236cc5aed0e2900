using System;
using System.CodeDom.Compiler;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;
using System.Web.Mvc;
using System.Web.Mvc.Razor;
using System.Web.Razor;
using System.Web.Routing;
using GarmeNia.Database;
using GarmeNia.ServiceLocator;
using OzDatabasePlugin.Config;
using OzDatabasePlugin.GUI.Controllers;
using OzDatabasePlugin.GUI.Providers;
using PluginTests;
using RazorGenerator.Mvc;
using Xunit;

namespace OzDatabasePlugin.Tests
{
    public class ConnectionFormTests
    {
        /// <summary>The call reporter's form controller with its GUI service in process, made without its constructor, which opens WCF channels to the service host.</summary>
        class ReporterForm : SqlReporterExtensionConfigGeneratorController
        {
            public static ReporterForm Create()
            {
                var form = (ReporterForm)FormatterServices.GetUninitializedObject(typeof(ReporterForm));
                form.GUIService = new SqlReporterGUIService();
                var http = new HttpContextWrapper(new HttpContext(new SimpleWorkerRequest("/", Path.GetTempPath(), "SqlReporterConfigGenerator/Index", "", TextWriter.Null)));
                var route = new RouteData();
                route.Values["controller"] = "SqlReporterConfigGenerator";
                form.ControllerContext = new ControllerContext(new RequestContext(http, route), form);
                return form;
            }
        }

        /// <summary>
        /// The site's config form view (ConfigGenerator/Index.cshtml) compiled as the site compiles it, with the
        /// namespaces its Web.config imports; custom views come from the plugin's compiled views.
        /// </summary>
        static string Render(ViewResult result, ControllerContext context)
        {
            const string path = "ConfigGenerator/Index.cshtml";
            var host = new MvcWebPageRazorHost("~/Views/" + path, Path.GetFullPath(path));
            foreach (var ns in new[] { "System.Linq", "System.Collections.Generic", "System.Web.Mvc", "System.Web.Mvc.Html", "System.Web.Routing", "EltaTor" })
                host.NamespaceImports.Add(ns);
            var code = new RazorTemplateEngine(host).GenerateCode(new StringReader(File.ReadAllText(path)), "ConfigForm", "ASP", path).GeneratedCode;
            var references = new[] { typeof(object), typeof(Uri), typeof(Enumerable), typeof(HttpContext), typeof(WebViewPage), typeof(System.Web.WebPages.WebPageBase),
                typeof(Microsoft.CSharp.RuntimeBinder.Binder), typeof(System.ComponentModel.DataAnnotations.DisplayAttribute), typeof(EltaTor.ConfigGenerator.Attributes.HtmlAttribute) }
                .Select(t => t.Assembly.Location).ToArray();
            var compiled = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromDom(new CompilerParameters(references) { GenerateInMemory = true }, code);
            Assert.False(compiled.Errors.HasErrors, string.Join("\n", compiled.Errors.Cast<CompilerError>()));

            ViewEngines.Engines.Clear();
            ViewEngines.Engines.Add(new PrecompiledMvcEngine(new[] { typeof(SqlReporterGUIService).Assembly }) { ViewLocationCache = DefaultViewLocationCache.Null });
            var writer = new StringWriter();
            var view = new PrecompiledMvcView(context, "~/Views/" + path, compiled.CompiledAssembly.GetType("ASP.ConfigForm"), null, false, new[] { "cshtml" });
            view.Render(new ViewContext(context, view, result.ViewData, new TempDataDictionary(), writer), writer);
            return writer.ToString();
        }

        /// <summary>The form's fields as a browser posts them: inputs (ticked ones of the radios and boxes), text areas and the chosen options.</summary>
        static NameValueCollection Posted(string page)
        {
            var posted = new NameValueCollection();
            Func<string, string, string> attribute = (tag, name) => { var m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\""); return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null; };
            var form = Regex.Match(page, "<form id=\"configForm\".*?</form>", RegexOptions.Singleline).Value;
            foreach (Match field in Regex.Matches(form, "<input[^>]*>|<textarea[^>]*>(.*?)</textarea>|<select[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                string tag = field.Value, name = attribute(tag, "name"), type = attribute(tag, "type");
                if (name == null || Regex.IsMatch(tag, "\\sdisabled[\\s=>/]") || type == "submit" || type == "button" || ((type == "radio" || type == "checkbox") && !tag.Contains("checked")))
                    continue;
                posted.Add(name, tag.StartsWith("<textarea") ? WebUtility.HtmlDecode(field.Groups[1].Value)
                    : tag.StartsWith("<select") ? attribute(Regex.Match(field.Groups[2].Value, "<option[^>]*selected[^>]*>").Value, "value") : attribute(tag, "value") ?? "");
            }
            return posted;
        }

        // The call reporter's connection string, drawn by the connection view, is typed and the form is posted as
        // the page draws it: the field goes once, and the reporter stores the string as typed.
        [Fact]
        public void AConnectionStringFromItsCustomViewIsPostedOnceAndStoredAsTyped()
        {
            Engine.Start(typeof(DatabaseConfigStore));
            ServiceLocator.GetService<IDatabaseConfigStore>().Add(new ReportDatabaseConfig { ID = "SQLReporter1", Enabled = true, DataSource = DataSourceType.MySQL,
                ConnectionString = "Server=127.0.0.1;Port=1;Database=pbx;Uid=pbx;Pwd=pbx;" });
            var form = ReporterForm.Create();

            var posted = Posted(Render((ViewResult)form.Index("SQLReporter1"), form.ControllerContext));
            Assert.Single(posted.GetValues("ConnectionString"));
            posted["ConnectionString"] = "Server=127.0.0.1;Port=3306;Database=pbx;Uid=pbx;Pwd=pbxpw;";
            form.Receive(new FormCollection(posted));

            Assert.Equal("Server=127.0.0.1;Port=3306;Database=pbx;Uid=pbx;Pwd=pbxpw;", ServiceLocator.GetService<IDatabaseConfigStore>().Get("SQLReporter1").ConnectionString);
        }

        // Install draws the connection name (the item's ID) to be typed; Configure draws it read-only.
        [Fact]
        public void TheConnectionNameIsTypedOnInstallAndReadOnlyOnConfigure()
        {
            Engine.Start(typeof(DatabaseConfigStore));
            ServiceLocator.GetService<IDatabaseConfigStore>().Add(new ReportDatabaseConfig { ID = "Reports", DataSource = DataSourceType.MySQL, ConnectionString = "" });
            Func<string, string> nameField = id => { var form = ReporterForm.Create(); return Regex.Match(Render((ViewResult)form.Index(id), form.ControllerContext), "<input[^>]*name=\"ID\"[^>]*>").Value; };

            string install = nameField(null);
            Assert.StartsWith("<input", install);
            Assert.DoesNotContain("readonly", install);
            Assert.Contains("readonly=\"readonly\"", nameField("Reports"));
        }
    }
}
