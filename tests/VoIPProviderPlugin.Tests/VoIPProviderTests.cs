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
    public class VoIPProviderTests
    {
        [Fact]
        public void AProviderAccountWithoutRegistrationBecomesALiveOutsideLine()
        {
            var engine = Engine.Start();
            // Engine.Start composes no extension factory; the service takes the engine's.
            ServiceLocator.ResetServiceResolver();
            var container = new CompositionContainer(new AggregateCatalog(new AssemblyCatalog(typeof(ServiceLocator).Assembly), new TypeCatalog(typeof(VoIPProviderConfigStore), typeof(VoIPProviderContainer))));
            container.ComposeExportedValue(engine.Get<IExtensionContainer>());
            container.ComposeExportedValue(engine.Get<IExtensionFactory>());
            ServiceLocator.SetServiceResolver(new PhoneSystemServiceResolver(container));
            new VoIPProviderService().Start();

            ServiceLocator.GetService<IVoIPProviderConfigStore>().Add(new VoIPProviderConfig { ID = "provider1", Username = "1001", Domain = "127.0.0.1", RegisterWithDomain = false, IPAddress = VoIPProviderConfig.IPAddressDiscoverMethod.Local });

            // The store raises its events on another thread; the line joins the PBX once registered.
            Assert.True(Engine.WaitFor(() => engine.Get<IExtensionContainer>().GetExtension("provider1") is VeltaBex.IOutsideLine));
        }
    }
}
