// Stand-in for System.Web.Optimization (Microsoft.AspNet.Web.Optimization, not served by the package
// registry): bundles are kept by name and rendered unbundled, one tag per file that exists, as the real
// library does with optimizations off. Wildcards ("jquery.validate*", "modernizr-*") match file names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Hosting;

namespace System.Web.Optimization
{
    public class Bundle
    {
        public Bundle(string virtualPath)
        {
            Path = virtualPath;
            Files = new List<string>();
        }

        public string Path { get; private set; }

        internal List<string> Files { get; private set; }

        public Bundle Include(params string[] virtualPaths)
        {
            Files.AddRange(virtualPaths);
            return this;
        }

        /// <summary>The app-relative paths of the files that exist, in include order.</summary>
        internal IEnumerable<string> ExistingFiles()
        {
            foreach (var file in Files)
            {
                if (!file.Contains("*"))
                {
                    if (HostingEnvironment.VirtualPathProvider.FileExists(file))
                        yield return file;
                    continue;
                }
                string dir = file.Substring(0, file.LastIndexOf('/') + 1);
                string physical = HostingEnvironment.MapPath(dir);
                if (physical == null || !Directory.Exists(physical))
                    continue;
                foreach (var match in Directory.GetFiles(physical, file.Substring(dir.Length)).OrderBy(f => f, StringComparer.Ordinal))
                    yield return dir + System.IO.Path.GetFileName(match);
            }
        }
    }

    public class ScriptBundle : Bundle
    {
        public ScriptBundle(string virtualPath) : base(virtualPath) { }
    }

    public class StyleBundle : Bundle
    {
        public StyleBundle(string virtualPath) : base(virtualPath) { }
    }

    public class BundleCollection : List<Bundle>
    {
        public Bundle GetBundleFor(string virtualPath)
        {
            return this.FirstOrDefault(b => string.Equals(b.Path, virtualPath, StringComparison.OrdinalIgnoreCase));
        }
    }

    public static class BundleTable
    {
        private static readonly BundleCollection bundles = new BundleCollection();

        public static BundleCollection Bundles
        {
            get { return bundles; }
        }
    }

    public static class Scripts
    {
        public static IHtmlString Render(params string[] paths)
        {
            return Tags.Render("<script src=\"{0}\"></script>", paths);
        }
    }

    public static class Styles
    {
        public static IHtmlString Render(params string[] paths)
        {
            return Tags.Render("<link href=\"{0}\" rel=\"stylesheet\"/>", paths);
        }
    }

    internal static class Tags
    {
        internal static IHtmlString Render(string format, string[] paths)
        {
            var html = new StringBuilder();
            foreach (var path in paths)
            {
                var bundle = BundleTable.Bundles.GetBundleFor(path);
                var files = bundle == null ? new[] { path } : bundle.ExistingFiles();
                foreach (var file in files)
                {
                    html.AppendLine(string.Format(format, HttpUtility.HtmlAttributeEncode(VirtualPathUtility.ToAbsolute(file))));
                }
            }
            return new HtmlString(html.ToString());
        }
    }
}
