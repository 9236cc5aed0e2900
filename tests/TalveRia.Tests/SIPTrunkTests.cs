using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using GarmeNia;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP.PBX.Extensions.SIP;
using Ozeki.VoIP.PBX.Services;
using PluginTests;
using TalveRia.Config;
using VeltaBex.Config.SIPTrunk;
using Xunit;

namespace TalveRia.Tests
{
    public class SIPTrunkTests
    {
        [Fact]
        public void APSTNDeviceInSIPTrunkModeBecomesAnOutsideLine()
        {
            var engine = Engine.Start();
            // Engine.Start composes no extension factory; the service takes the engine's.
            ServiceLocator.ResetServiceResolver();
            var container = new CompositionContainer(new AggregateCatalog(new AssemblyCatalog(typeof(ServiceLocator).Assembly), new TypeCatalog(typeof(SIPTrunkConfigStore))));
            container.ComposeExportedValue(engine.Get<IExtensionContainer>());
            container.ComposeExportedValue(engine.Get<IExtensionFactory>());
            ServiceLocator.SetServiceResolver(new PhoneSystemServiceResolver(container));
            new SIPTrunkingService().Start();

            ServiceLocator.GetService<ISIPTrunkConfigStore>().Add(new PSTNConfig("pstn1") { Mode = PSTNMode.SIPTrunk, GatewayAddress = "127.0.0.1", GatewayPort = 5070, Enabled = true });

            // The store raises its events on another thread.
            Assert.True(Engine.WaitFor(() => engine.Get<IExtensionContainer>().GetExtension("pstn1") is ISIPTrunkExtension));
            var line = engine.Get<IExtensionContainer>().GetExtension("pstn1");
            Assert.Equal("PSTNDevice", line.Type);
        }
    }
}
