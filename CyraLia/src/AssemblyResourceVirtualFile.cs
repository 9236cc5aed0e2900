/*
 * Reads one embedded resource for AssemblyResourceProvider and returns its contents as a stream,
 * taking bytes from the provider's cache when present and otherwise loading them from the matching
 * assembly and caching them.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Hosting;
using System.Linq;
using System.Reflection;

namespace CyraLia
{
    class AssemblyResourceVirtualFile : VirtualFile
    {
        private string _path;

        public AssemblyResourceVirtualFile(String virtualPath) : base(virtualPath)
        {
            _path = VirtualPathUtility.ToAppRelative(virtualPath);
        }

        public override Stream Open()
        {
            try
            {
                var assemblyName = AssemblyResourceProvider.GetDllName(_path);
                string resourceName = AssemblyResourceProvider.GetResourceName(_path);

                // Response.Expires is in minutes: 60 * 720 = 43200 minutes, i.e. 30 days. These
                // headers are set before the lookup, so they are sent even when an empty stream is
                // returned.
                HttpContext.Current.Response.Expires = 60 * 720;
                HttpContext.Current.Response.CacheControl = "public";

                byte[] result;
                if (AssemblyResourceProvider.TryGetValue(_path, out result))
                {
                    return new MemoryStream(result);
                }


                if (assemblyName != null)
                {
                    Assembly assembly = Bootstrap.assemblies.FirstOrDefault(ass => ass.Key.Contains(assemblyName)).Value;

                    if (assembly != null)
                    {
                        using (var stream = assembly.GetManifestResourceStream(resourceName))
                        {
                            var data = new byte[stream.Length];
                            stream.Read(data, 0, data.Length);
                            // Caches the bytes under the app-relative path, so the next Open and
                            // the provider's existence checks skip the assembly.
                            AssemblyResourceProvider.AddResourcesToCache(_path, data);
                            return new MemoryStream(data);
                        }

                    }

                }
            }
            catch (Exception)
            {
            }
            // Reached when no assembly matches or when any step above throws; callers get an empty
            // stream rather than an exception.
            return new MemoryStream();
        }
    }
}
