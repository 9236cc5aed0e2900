// Stand-in for RazorGenerator.Mvc (PrecompiledMvcEngine, not served by the package registry): a view engine
// for Razor views compiled into assemblies, found by their [PageVirtualPath] attribute.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using System.Web.WebPages;

namespace RazorGenerator.Mvc
{
    public class PrecompiledMvcEngine : VirtualPathProviderViewEngine, IVirtualPathFactory
    {
        private readonly Dictionary<string, Type> views = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

        public PrecompiledMvcEngine(IEnumerable<Assembly> assemblies)
        {
            AreaViewLocationFormats = new[] { "~/Areas/{2}/Views/{1}/{0}.cshtml", "~/Areas/{2}/Views/Shared/{0}.cshtml" };
            AreaMasterLocationFormats = AreaViewLocationFormats;
            AreaPartialViewLocationFormats = AreaViewLocationFormats;
            ViewLocationFormats = new[] { "~/Views/{1}/{0}.cshtml", "~/Views/Shared/{0}.cshtml" };
            MasterLocationFormats = ViewLocationFormats;
            PartialViewLocationFormats = ViewLocationFormats;
            FileExtensions = new[] { "cshtml" };
            foreach (var assembly in assemblies)
            {
                foreach (var type in LoadableTypes(assembly).Where(t => typeof(WebPageRenderingBase).IsAssignableFrom(t)))
                {
                    var attribute = type.GetCustomAttribute<PageVirtualPathAttribute>();
                    if (attribute != null && !views.ContainsKey(attribute.VirtualPath))
                    {
                        views.Add(attribute.VirtualPath, type);
                    }
                }
            }
        }

        public IEnumerable<string> VirtualPaths
        {
            get { return views.Keys; }
        }

        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(t => t != null);
            }
        }

        protected override bool FileExists(ControllerContext controllerContext, string virtualPath)
        {
            return Exists(virtualPath);
        }

        protected override IView CreatePartialView(ControllerContext controllerContext, string partialPath)
        {
            return new PrecompiledMvcView(controllerContext, partialPath, views[partialPath], null, false, FileExtensions);
        }

        protected override IView CreateView(ControllerContext controllerContext, string viewPath, string masterPath)
        {
            return new PrecompiledMvcView(controllerContext, viewPath, views[viewPath], masterPath, true, FileExtensions);
        }

        public bool Exists(string virtualPath)
        {
            return views.ContainsKey(virtualPath);
        }

        public object CreateInstance(string virtualPath)
        {
            return Activator.CreateInstance(views[virtualPath]);
        }
    }

    /// <summary>Renders one precompiled view, with its layout and _ViewStart pages, as RazorView does.</summary>
    public class PrecompiledMvcView : RazorView
    {
        private readonly Type type;

        public PrecompiledMvcView(ControllerContext controllerContext, string virtualPath, Type type, string masterPath, bool runViewStartPages, IEnumerable<string> fileExtensions)
            : base(controllerContext, virtualPath, masterPath, runViewStartPages, fileExtensions)
        {
            this.type = type;
        }

        public override void Render(ViewContext viewContext, TextWriter writer)
        {
            RenderView(viewContext, writer, Activator.CreateInstance(type));
        }
    }
}
