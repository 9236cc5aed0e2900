/*
 * Supplies the default HTTP settings used when none are stored: it looks for a free TCP port and
 * sets one listening prefix on it. The class is exported through MEF as IHttpConfigStore, and
 * other classes fetch it from the service locator.
 */
using System.ComponentModel.Composition;
using log4net;
using VeltaBex.Config.HTTP;
using VeltaBex;
using GarmeNia;
using GarmeNia.Settings;
using GarmeNia.ServiceLocator;
using GarmeNia.Util;

namespace DradaRia.Config
{
    [Export(typeof (IHttpConfigStore))]
    class HttpConfigStore : AbstractConfigStore<HttpSettings>, IHttpConfigStore
    {
        protected override string LoggerName { get { return "DradaRia"; } }
        protected override string ConfigName { get { return "HttpSettings";} }

        protected override HttpSettings CreateDeafultSettings()
        {
            HttpSettings settings = new HttpSettings();
            IPortValidator portValidator = ServiceLocator.GetService<IPortValidator>();

            // Try to eat one port for the HTTP config page
            int usedPort = 7780;

            // Scans ports 7780 through 8999 on all interfaces and keeps the first free one. If
            // 7780 is busy and 7781 is free, the prefix becomes "+:7781/". If no port is free,
            // 7780 is kept.
            for (int port = 7780; port < 9000; port++)
            {
                if (portValidator.TCPPortIsAvailable("0.0.0.0",port))
                {
                    usedPort = port;
                    break;
                }
            }

            Logger.InfoFormat("Default HTTP port to {0}", usedPort);

            // Clearing first leaves exactly one prefix in the default settings.
            settings.Prefixes.Clear();
            settings.Prefixes.Add("+:" + usedPort + "/");

            return settings;
        }
    }
}
