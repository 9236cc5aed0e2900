/*
 * Serves files embedded as manifest resources in plugin assemblies as if they were site files, for
 * virtual paths with a DllResources segment followed by an assembly name. Each provider override
 * first asks whether the path maps to such a resource, checking a process-wide byte cache and then
 * the assemblies in Bootstrap.assemblies, and otherwise defers to the next provider. GetFile
 * returns an AssemblyResourceVirtualFile, which reads the resource and stores its bytes through
 * AddResourcesToCache. Later checks and reads for that path are then answered from the cache under
 * the shared lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Web;
using System.Web.Caching;
using System.Web.Hosting;

namespace CyraLia
{
    public class AssemblyResourceProvider : VirtualPathProvider
    {
        /// <summary>
        /// Converts to app-relative form first, because the cache is keyed by that ~/ form.
        /// </summary>
        private bool IsAppResourcePath(String virtualPath)
        {
            String checkPath = VirtualPathUtility.ToAppRelative(virtualPath);
            return EmbeddedResourceExists(checkPath);
        }
        private static object _sync = new object();
        /// <summary>
        /// Keyed by app-relative virtual path; entries are only ever added, so a resource's bytes
        /// stay for the life of the process.
        /// </summary>
        private static Dictionary<string, byte[]> _cache = new Dictionary<string, byte[]>();

        public static string GetDllName(string path)
        {
            if (!path.Contains("DllResources"))
                return null;
            var segments = path.Split('/').ToList();
            // Returns the segment after DllResources, e.g. ~/DllResources/Foo/a.css gives Foo.
            return segments[segments.IndexOf("DllResources") + 1];
        }

        public static string GetResourceName(string path)
        {
            // For ~/DllResources/Foo/Content/a.css this yields Foo.Content.a.css: the assembly
            // segment stays in the name and every slash becomes a dot.
            return path.Replace("/DllResources/", "#").Split('#')[1].Replace("/", ".");
        }

        public static string GetResourceLocation(string assemblyName, string path)
        {
            // For assembly Foo and ~/DllResources/Foo/Content/a.css this yields Content/a.css, the
            // path below the assembly folder.
            return path.Replace(string.Format("/DllResources/{0}/", assemblyName), "#").Split('#')[1];
        }


        public static bool EmbeddedResourceExists(string path)
        {
            if (CachedResourcesExists(path))
                return true;

            var assemblyName = GetDllName(path);
            if (assemblyName != null)
            {
                // Takes the first registered assembly whose full name contains the segment, so Foo
                // can also match an assembly named Foo.Bar.
                Assembly assembly = Bootstrap.assemblies.FirstOrDefault(ass => ass.Key.Contains(assemblyName)).Value;
                if (assembly != null)
                    return assembly.GetManifestResourceNames().Contains(GetResourceName(path));
            }
            return false;
        }


        public static bool CachedResourcesExists(string path)
        {
            bool lockTaken = false;
            try
            {
                // Passing lockTaken lets the finally block release the lock only if it was
                // acquired; every cache access uses this pattern.
                Monitor.Enter(_sync, ref lockTaken);
                return _cache.ContainsKey(path);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(_sync);
                }
            }
        }

        public static bool AddResourcesToCache(string path, byte[] data)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter(_sync, ref lockTaken);
                // The first bytes stored for a path win; a second add returns false and leaves the
                // entry as it was.
                if (_cache.ContainsKey(path))
                {
                    return false;
                }
                _cache.Add(path, data);
                return true;
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(_sync);
                }
            }
        }

        public static bool TryGetValue(string path, out byte[] data)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter(_sync, ref lockTaken);
                if (_cache.ContainsKey(path))
                {
                    data = _cache[path];
                    return true;
                }
                data = null;
                return false;
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(_sync);
                }
            }
        }

        public override bool FileExists(string virtualPath)
        {
            return IsAppResourcePath(virtualPath) || base.FileExists(virtualPath);
        }

        public override string GetCacheKey(string virtualPath)
        {
            // Uses the virtual path itself as the cache key for embedded resources.
            if (EmbeddedResourceExists(virtualPath))
                return virtualPath;
            else
                return base.GetCacheKey(virtualPath);
        }

        public override VirtualFile GetFile(string virtualPath)
        {
            if (IsAppResourcePath(virtualPath))
                return new AssemblyResourceVirtualFile(virtualPath);
            else
                return base.GetFile(virtualPath);
        }

        public override CacheDependency GetCacheDependency(string virtualPath, IEnumerable virtualPathDependencies, DateTime utcStart)
        {
            // Embedded resources have no file on disk to watch, so no dependency is returned.
            if (IsAppResourcePath(virtualPath))
                return null;
            else
                return base.GetCacheDependency(virtualPath, virtualPathDependencies, utcStart);
        }
    }
}
