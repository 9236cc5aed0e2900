using System;
using System.CodeDom.Compiler;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Razor;
using System.Web.Razor;
using RazorGenerator.Mvc;
using Xunit;

namespace PluginTests
{
    /// <summary>The site's config form page drawn for a form's controller, and its fields as a browser posts them.</summary>
    static class ConfigFormPage
    {
        /// <summary>
        /// The site's config form view (ConfigGenerator/Index.cshtml) compiled as the site compiles it, with the
        /// namespaces its Web.config imports; custom views come from the compiled views of the form's plugin (the
        /// assembly of the controller that the test's form class derives from).
        /// </summary>
        public static string Render(ViewResult result, ControllerContext context)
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
            ViewEngines.Engines.Add(new PrecompiledMvcEngine(new[] { context.Controller.GetType().BaseType.Assembly }) { ViewLocationCache = DefaultViewLocationCache.Null });
            var writer = new StringWriter();
            var view = new PrecompiledMvcView(context, "~/Views/" + path, compiled.CompiledAssembly.GetType("ASP.ConfigForm"), null, false, new[] { "cshtml" });
            view.Render(new ViewContext(context, view, result.ViewData, new TempDataDictionary(), writer), writer);
            return writer.ToString();
        }

        /// <summary>The form's fields as a browser posts them: inputs (ticked ones of the radios and boxes), text areas and the chosen options.</summary>
        public static NameValueCollection Posted(string page)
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
    }
}
