using System;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using GarmeNia.WCF;

namespace PluginTests
{
    /// <summary>
    /// A WCF service published as the service host publishes it: on the shared port 32103 under its contract's name,
    /// with the binding the clients (WCFChannelFactory) use. Dispose takes it down.
    /// </summary>
    class WcfService : IDisposable
    {
        private readonly RenlaLioService.TcpPortSharing sharing = new RenlaLioService.TcpPortSharing(32103);
        private readonly ServiceHost host;

        public WcfService(Type contract, Type service)
        {
            sharing.Start();
            var address = new Uri("net.tcp://localhost:32103/" + contract.FullName);
            var binding = (Binding)typeof(WCFChannelFactory).GetMethod("CreateBinding", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { contract.FullName });
            host = new ServiceHost(service);
            host.AddServiceEndpoint(contract, binding, address, sharing.Add(address));
            host.Open();
        }

        public void Dispose()
        {
            host.Abort();
            sharing.Stop();
        }
    }
}
