using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using EltaTor;
using Xunit;

namespace CyraLia.Tests
{
    [ControllerExport("Probe")]
    public class ProbeExportController : Controller
    {
    }

    /// <summary>Exported under its own type, as Bootstrap's RegistrationBuilder exports every controller.</summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class SampleController : Controller
    {
    }

    public class WebGUIRulesTests
    {
        private static string[] PluginPaths(string root)
        {
            var method = typeof(Bootstrap).GetMethod("GetAssemblyPaths", BindingFlags.NonPublic | BindingFlags.Static);
            return ((System.Collections.Generic.List<string>)method.Invoke(null, new object[] { root }))
                .Select(p => p.Substring(root.Length + 1).Replace('\\', '/')).OrderBy(p => p).ToArray();
        }

        private static string PluginFolder(params string[] files)
        {
            var root = Path.Combine(Path.GetTempPath(), "CyraLiaTests" + Guid.NewGuid().ToString("N"));
            foreach (var file in files)
            {
                var path = Path.Combine(root, file);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, "");
            }
            return root;
        }

        [Fact]
        public void PluginConfigDeniesTheSiteFolderAndListedFiles()
        {
            var root = PluginFolder("ZenvoNo.dll", "GarmeNia.dll", "GUI/bin/CyraLia.dll", "Extra/Tool.dll");
            File.WriteAllText(Path.Combine(root, "pluginGUI.config"),
                "<PluginLoaderConfig><DeniedDirectories>" +
                "<PluginDirectoryInfo DirectoryName=\"GUI\"><FileInfos><PluginFileInfo FileName=\"*\" /></FileInfos></PluginDirectoryInfo>" +
                "<PluginDirectoryInfo DirectoryName=\"CURRENT\"><FileInfos><PluginFileInfo FileName=\"GarmeNia.dll\" /></FileInfos></PluginDirectoryInfo>" +
                "</DeniedDirectories></PluginLoaderConfig>");

            Assert.Equal(new[] { "Extra/Tool.dll", "ZenvoNo.dll" }, PluginPaths(root));
        }

        [Fact]
        public void PluginConfigAllowListWinsOverDenyList()
        {
            var root = PluginFolder("Extra/Tool.dll", "Extra/Other.dll");
            File.WriteAllText(Path.Combine(root, "Extra", "pluginGUI.config"),
                "<PluginLoaderConfig><AllowedDirectories>" +
                "<PluginDirectoryInfo DirectoryName=\"CURRENT\"><FileInfos><PluginFileInfo FileName=\"Tool.dll\" /></FileInfos></PluginDirectoryInfo>" +
                "</AllowedDirectories><DeniedDirectories>" +
                "<PluginDirectoryInfo DirectoryName=\"CURRENT\"><FileInfos><PluginFileInfo FileName=\"*\" /></FileInfos></PluginDirectoryInfo>" +
                "</DeniedDirectories></PluginLoaderConfig>");

            Assert.Equal(new[] { "Extra/Tool.dll" }, PluginPaths(root));
        }

        [Fact]
        public void PluginConfigThatDoesNotReadLeavesItsFolderOut()
        {
            // Start sets the logger before the plugin folder is read.
            typeof(Bootstrap).GetField("logger", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, log4net.LogManager.GetLogger("CyraLia.Bootstrap"));
            var root = PluginFolder("ZenvoNo.dll", "Extra/Tool.dll");
            File.WriteAllText(Path.Combine(root, "Extra", "pluginGUI.config"), "<PluginLoaderConfig><DeniedDirectories>");

            Assert.Equal(new[] { "ZenvoNo.dll" }, PluginPaths(root));
        }

        [Fact]
        public void ControllerFactoryFindsControllersByExportNameAndByTypeName()
        {
            var container = new CompositionContainer(new AssemblyCatalog(typeof(WebGUIRulesTests).Assembly));
            var factory = new MefControllerFactory(container);
            var context = new RequestContext(new HttpContextWrapper(new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(TextWriter.Null))), new RouteData());

            var first = factory.CreateController(context, "probe");
            var second = factory.CreateController(context, "Probe");
            Assert.IsType<ProbeExportController>(first);
            Assert.NotSame(first, second);
            Assert.IsType<SampleController>(factory.CreateController(context, "Sample"));
            Assert.Throws<HttpException>(() => factory.CreateController(context, "Missing"));
        }

        [Fact]
        public void DllResourcePathsMapToManifestResourcesOfLoadedPlugins()
        {
            var assembly = typeof(WebGUIRulesTests).Assembly;
            Bootstrap.assemblies[assembly.FullName] = assembly;
            const string path = "~/DllResources/CyraLia.Tests/GUI/Content/probe.txt";

            Assert.Equal("CyraLia.Tests", AssemblyResourceProvider.GetDllName(path));
            Assert.Equal("CyraLia.Tests.GUI.Content.probe.txt", AssemblyResourceProvider.GetResourceName(path));
            Assert.Equal("GUI/Content/probe.txt", AssemblyResourceProvider.GetResourceLocation("CyraLia.Tests", path));
            Assert.True(AssemblyResourceProvider.EmbeddedResourceExists(path));
            Assert.False(AssemblyResourceProvider.EmbeddedResourceExists("~/DllResources/CyraLia.Tests/GUI/Content/missing.txt"));
            Assert.False(AssemblyResourceProvider.EmbeddedResourceExists("~/Content/probe.txt"));
        }
    }
}
