using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Net;
using GarmeNia;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Extensions;
using Ozeki.VoIP.PBX.Extensions.SIP;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.SIP;
using Ozeki.VoIP.SIP.Authentication;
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

        /// <summary>A binding of the trunk's device: the address it registered from.</summary>
        class Binding : ISIPExtension
        {
            public Binding(int port) { InstanceInfo.Transport.RemoteEndPoint = new IPEndPoint(IPAddress.Loopback, port); InstanceInfo.Identity = new SIPAddress(null, "trunk1", "127.0.0.1"); }
            public string ExtensionID { get { return "trunk1"; } }
            public string Type { get { return "SIP"; } }
            public string AuthName { get { return "trunk1"; } }
            public SIPInstanceInfo InstanceInfo { get; } = new SIPInstanceInfo();
            public SIPExtensionBaseConfig BaseConfig { get; } = new SIPExtensionBaseConfig();
            public AuthenticationResult CheckPassword(string authName, string password, RequestAuthenticationInfo info) { return null; }
            public void OnMessageReceived(Message message) { }
        }

        /// <summary>A device registering as a PSTN device in client mode that registers again from another port (a new
        /// binding) is the outside line at that port, with the trunk's outbound mapping.</summary>
        [Fact]
        public void ATrunkDeviceRegisteringAgainFromANewPortIsTheLineAtThatPort()
        {
            Engine.Start(typeof(SIPTrunkConfigStore));
            ServiceLocator.GetService<ISIPTrunkConfigStore>().Add(new PSTNConfig("pstn1") { Mode = PSTNMode.SIPClient, Username = "trunk1", Enabled = true });
            var converter = new SIPTrunkConverter();
            converter.ConvertSIPExtension(new Binding(5401));

            var again = new Binding(5402);
            var line = converter.ConvertSIPExtension(again);

            Assert.Equal(5402, line.InstanceInfo.Transport.RemoteEndPoint.Port);
            Assert.NotNull(again.BaseConfig.OutboundCallMapping);
        }
    }
}
