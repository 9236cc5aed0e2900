// Stand-in for IIS Express (iisexpress.exe): started as "iisexpress /systray:false /config:<applicationhost.config> [/site:NAME]",
// it reads each site's bindings and physical path from applicationhost.config and serves the site through
// System.Web.Hosting (one ASP.NET application domain per site) on an HttpListener, until the process is killed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web.Hosting;
using System.Xml.Linq;

namespace IISExpress
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Mono crashes natively when ASP.NET unloads a site's domain on a file change, so changes are not watched.
            Environment.SetEnvironmentVariable("MONO_MANAGED_WATCHER", "disabled");
            string config = Arg(args, "config") ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "applicationhost.config");
            string siteName = Arg(args, "site");
            var sites = XElement.Load(config).Element("system.applicationHost").Element("sites").Elements("site")
                .Where(s => siteName == null || (string)s.Attribute("name") == siteName).ToList();
            if (sites.Count == 0)
            {
                Console.Error.WriteLine("No site {0} in {1}", siteName, config);
                return 1;
            }
            var hosts = new List<SiteRunner>();
            foreach (var site in sites)
            {
                var vdir = site.Descendants("virtualDirectory").First(v => (string)v.Attribute("path") == "/");
                string physical = Path.GetFullPath(Environment.ExpandEnvironmentVariables((string)vdir.Attribute("physicalPath")));
                var prefixes = new List<string>();
                foreach (var binding in site.Element("bindings").Elements("binding"))
                {
                    // bindingInformation is "ip:port:host"; an empty ip or host means all of them.
                    string[] parts = ((string)binding.Attribute("bindingInformation")).Split(':');
                    string host = parts[2] == "" ? (parts[0] == "" || parts[0] == "*" ? "*" : parts[0]) : parts[2];
                    prefixes.Add(string.Format("{0}://{1}:{2}/", (string)binding.Attribute("protocol"), host, parts[1]));
                }
                var runner = new SiteRunner((string)site.Attribute("name"), physical, prefixes.ToArray());
                runner.Start();
                hosts.Add(runner);
            }
            while (true)
            {
                Thread.Sleep(1000);
                hosts.ForEach(h => h.KeepAlive());
            }
        }

        private static string Arg(string[] args, string name)
        {
            string prefix = "/" + name + ":";
            var arg = args.FirstOrDefault(a => a.StartsWith(prefix, StringComparison.OrdinalIgnoreCase));
            return arg == null ? null : arg.Substring(prefix.Length).Trim('"');
        }
    }

    /// <summary>Keeps one site's ASP.NET application domain serving; makes a new one when ASP.NET unloads it.</summary>
    class SiteRunner
    {
        private readonly string name, physicalPath;
        private readonly string[] prefixes;
        private SiteHost host;

        public SiteRunner(string name, string physicalPath, string[] prefixes)
        {
            this.name = name;
            this.physicalPath = physicalPath;
            this.prefixes = prefixes;
        }

        public void Start()
        {
            // ASP.NET loads the host type in the site's domain, whose probing path is the site's bin.
            string bin = Path.Combine(physicalPath, "bin");
            Directory.CreateDirectory(bin);
            string self = typeof(SiteHost).Assembly.Location;
            string copy = Path.Combine(bin, Path.GetFileName(self));
            if (!File.Exists(copy) || File.GetLastWriteTimeUtc(copy) != File.GetLastWriteTimeUtc(self))
            {
                File.Copy(self, copy, true);
            }
            host = (SiteHost)ApplicationHost.CreateApplicationHost(typeof(SiteHost), "/", physicalPath);
            host.Listen(prefixes);
            Console.WriteLine("Successfully registered URL \"{0}\" for site \"{1}\" application \"/\"", string.Join("\", \"", prefixes), name);
        }

        public void KeepAlive()
        {
            try
            {
                host.Ping();
            }
            catch (AppDomainUnloadedException)
            {
                Console.WriteLine("Application domain of site \"{0}\" was unloaded, restarting", name);
                Start();
            }
        }
    }
}
