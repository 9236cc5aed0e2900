/*
 * Ties the web server to the core service lifecycle: Start and Stop forward to the IWebServer
 * resolved from the service locator at construction.
 */
using log4net;
using GarmeNia;
using EltaTor.Log;
using GarmeNia.ServiceLocator;
using GarmeNia.WCF;
using EltaTor.Internal;
using VeltaBex;
using System.ComponentModel.Composition;

namespace EltaTor
{
    [Export(typeof(ICoreService))]
    public class WebGUICoreService : ICoreService
    {

        private IWebServer webServer;

        public WebGUICoreService()
        {
            webServer = ServiceLocator.GetService<IWebServer>();

        }

        public void Start()
        {
            webServer.Start();
        }

        public void Stop()
        {
            webServer.Stop();
        }


    }
}
