using System;
using System.Linq;
using System.Web;
using System.Web.Hosting;
using System.Web.Mvc;
using System.Web.Optimization;
using System.Web.Routing;
using System.Web.WebPages;
using log4net;
using EltaTor;
using GarmeNia.ServiceLocator;
using RazorGenerator.Mvc;
using CyraLia.Filters;
using CyraLiaModule;

[assembly: PreApplicationStartMethod(typeof(CyraLia.Bootstrap), "Start")]

namespace CyraLia
{
    /// <summary>
    /// The web application (Global.asax): Bootstrap.Start has run at pre-start; this adds the
    /// plugin resources and views, filters, bundles and routes, and starts the web GUI services.
    /// </summary>
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            Bootstrap.Start();
            HostingEnvironment.RegisterVirtualPathProvider(new AssemblyResourceProvider());

            var precompiledViews = new PrecompiledMvcEngine(Bootstrap.assemblies.Values);
            ViewEngines.Engines.Add(precompiledViews);
            VirtualPathFactoryManager.RegisterVirtualPathFactory(precompiledViews);

            GlobalFilters.Filters.Add(new AuthorizationProvidersFilter());
            GlobalFilters.Filters.Add(new LicenseExpiredFilter());
            BundleConfig.RegisterBundles(BundleTable.Bundles);
            RegisterRoutes(RouteTable.Routes);

            var logger = LogManager.GetLogger("CyraLia.MvcApplication");
            foreach (var service in ServiceLocator.GetServices<IWebGUICoreService>())
            {
                try
                {
                    service.Start();
                }
                catch (Exception ex)
                {
                    logger.Error("Web GUI service " + service.GetType().FullName + " could not start: " + ex.Message, ex);
                }
            }
        }

        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = UrlParameter.Optional });
        }
    }
}
