using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using GarmeNia;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Services;
using PluginTests;
using TalveRia.Config;
using VeltaBex;
using VeltaBex.Config.DialPlan;
using VeltaBex.Config.SIPTrunk;
using Xunit;

namespace TalveRia.Tests
{
    public class TrunkCallTests
    {
        /// <summary>A number the dial plan sends to a PSTN device goes to its gateway as the INVITE's user part.</summary>
        [Fact]
        public void ACallOverTheTrunkReachesTheGatewayWithTheDialledNumber()
        {
            using (var gateway = new SipAgent())
            {
                var engine = Engine.Start();
                engine.Listen();
                // The trunk service and the PBX's own dial plan, on the engine's extension factory.
                ServiceLocator.ResetServiceResolver();
                var parts = new[] { "ZenvoNo.Dialplan.PhoneSystemDialplanProvider", "ZenvoNo.Config.DialplanConfigStore", "ZenvoNo.Config.TimeProfileConfigStore",
                    "ZenvoNo.Config.PBXConfigStore", "ZenvoNo.Reservation.ReservationContainer", "ZenvoNo.GUI.Extensions.ExtensionProviderManager" }.Select(name => Type.GetType(name + ", ZenvoNo", true));
                var container = new CompositionContainer(new AggregateCatalog(new AssemblyCatalog(typeof(ServiceLocator).Assembly),
                    new TypeCatalog(parts.Concat(new[] { typeof(SIPTrunkConfigStore) }))));
                container.ComposeExportedValue(engine.Get<IExtensionContainer>());
                container.ComposeExportedValue(engine.Get<IExtensionFactory>());
                ServiceLocator.SetServiceResolver(new PhoneSystemServiceResolver(container));
                new SIPTrunkingService().Start();
                ServiceLocator.GetService<ISIPTrunkConfigStore>().Add(new PSTNConfig("pstn1") { Mode = PSTNMode.SIPTrunk, GatewayAddress = "127.0.0.1", GatewayPort = gateway.Port, Enabled = true });
                ServiceLocator.GetService<IDialplanConfigStore>().Add(new RuleInfo(new RuleSource(SourceType.Any, ""), new RuleDestination(DestinationType.OutsideLine, "pstn1"), RuleScope.Calls));
                engine.Get<ICallManager>().DialplanProvider = ServiceLocator.GetService<IPhoneSystemDialplanProvider>();
                Assert.True(Engine.WaitFor(() => engine.Get<IExtensionContainer>().GetExtension("pstn1") != null));

                engine.Call(new Phone("2000"), "0712345678");

                var invite = gateway.Receive("INVITE sip:0712345678@127.0.0.1:" + gateway.Port);
                Assert.StartsWith("<sip:0712345678@127.0.0.1:" + gateway.Port + ">", SipAgent.Header(invite, "To"));
            }
        }
    }
}
