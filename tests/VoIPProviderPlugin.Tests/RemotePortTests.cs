using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using GarmeNia;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP.PBX.Services;
using PluginTests;
using VoIPProviderPlugin.Config;
using Xunit;

namespace VoIPProviderPlugin.Tests
{
    public class RemotePortTests
    {
        /// <summary>A provider given by its address alone and the form's remote port registers at that port.</summary>
        [Fact]
        public void TheAccountRegistersAtTheRemotePort()
        {
            using (var server = new SipAgent())
            {
                var engine = Engine.Start();
                engine.Listen();
                ServiceLocator.ResetServiceResolver();
                var container = new CompositionContainer(new AggregateCatalog(new AssemblyCatalog(typeof(ServiceLocator).Assembly), new TypeCatalog(typeof(VoIPProviderConfigStore), typeof(VoIPProviderContainer))));
                container.ComposeExportedValue(engine.Get<IExtensionContainer>());
                container.ComposeExportedValue(engine.Get<IExtensionFactory>());
                ServiceLocator.SetServiceResolver(new PhoneSystemServiceResolver(container));
                new VoIPProviderService().Start();

                ServiceLocator.GetService<IVoIPProviderConfigStore>().Add(new VoIPProviderConfig { ID = "provider1", Username = "1001", AuthName = "1001", Password = "pw1001",
                    Domain = "127.0.0.1", RemotePort = server.Port, RegisterWithDomain = true, IPAddress = VoIPProviderConfig.IPAddressDiscoverMethod.Local });

                server.Receive("REGISTER sip:127.0.0.1:" + server.Port);
            }
        }
    }
}
