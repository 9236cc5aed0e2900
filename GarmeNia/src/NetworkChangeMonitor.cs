using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading;
using log4net;
using GarmeNia.Util;

namespace GarmeNia
{
    /// <summary>
    /// Looks at the local IPv4 addresses every 5 seconds and tells every INetworkChangeListener
    /// (exported as such or a core service implementing it) which address appeared, vanished or
    /// changed. (Polled: Mono's NetworkChange event breaks when subscribed again.)
    /// </summary>
    [Export(typeof(ICoreService))]
    public class NetworkChangeMonitor : ICoreService
    {
        private static readonly ILog logger = LogManager.GetLogger("NetworkChangeMonitor");
        private readonly object sync = new object();
        private List<string> addresses;
        private Timer timer;

        public void Start()
        {
            addresses = NetworkHelper.GetAddresses();
            timer = new Timer(CheckAddresses, null, 5000, 5000);
        }

        public void Stop()
        {
            timer.Dispose();
        }

        private void CheckAddresses(object state)
        {
            lock (sync)
            {
                var current = NetworkHelper.GetAddresses();
                var removed = addresses.Except(current).ToList();
                var added = current.Except(addresses).ToList();
                addresses = current;
                if (removed.Count == 0 && added.Count == 0)
                    return;

                var listeners = (ServiceLocator.ServiceLocator.GetServices<INetworkChangeListener>() ?? new INetworkChangeListener[0])
                    .Concat((ServiceLocator.ServiceLocator.GetServices<ICoreService>() ?? new ICoreService[0]).OfType<INetworkChangeListener>())
                    .Distinct();
                foreach (var listener in listeners)
                {
                    try
                    {
                        if (removed.Count == 1 && added.Count == 1)
                        {
                            listener.AddressChanged(removed[0], added[0]);
                            continue;
                        }
                        removed.ForEach(listener.AddressRemoved);
                        added.ForEach(listener.AddressAdded);
                    }
                    catch (Exception ex)
                    {
                        logger.Error("Network change listener failed: " + ex.Message, ex);
                    }
                }
            }
        }
    }
}
