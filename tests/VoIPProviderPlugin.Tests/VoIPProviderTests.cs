using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using GarmeNia;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Dialplan;
using Ozeki.VoIP.PBX.Extensions;
using Ozeki.VoIP.PBX.Services;
using PluginTests;
using VoIPProviderPlugin.Config;
using Xunit;

namespace VoIPProviderPlugin.Tests
{
    public class VoIPProviderTests
    {
        /// <summary>The engine (SIP on port) with the provider service started on it; the config is added as the GUI saves it.</summary>
        static Engine Start(VoIPProviderConfig config, out int port)
        {
            var engine = Engine.Start();
            port = engine.Listen();
            // Engine.Start composes no extension factory; the service takes the engine's.
            ServiceLocator.ResetServiceResolver();
            var container = new CompositionContainer(new AggregateCatalog(new AssemblyCatalog(typeof(ServiceLocator).Assembly), new TypeCatalog(typeof(VoIPProviderConfigStore), typeof(VoIPProviderContainer))));
            container.ComposeExportedValue(engine.Get<IExtensionContainer>());
            container.ComposeExportedValue(engine.Get<IExtensionFactory>());
            ServiceLocator.SetServiceResolver(new PhoneSystemServiceResolver(container));
            new VoIPProviderService().Start();
            ServiceLocator.GetService<IVoIPProviderConfigStore>().Add(config);
            return engine;
        }

        static VoIPProviderConfig Account(SipAgent server, bool register)
        {
            return new VoIPProviderConfig { ID = "provider1", Username = "1001", AuthName = "1001", Password = "pw1001", Domain = "127.0.0.1:" + server.Port,
                RegisterWithDomain = register, IPAddress = VoIPProviderConfig.IPAddressDiscoverMethod.Local };
        }

        static string Md5(string text)
        {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
        }

        [Fact]
        public void AProviderAccountWithoutRegistrationBecomesALiveOutsideLine()
        {
            using (var server = new SipAgent())
            {
                int port;
                var engine = Start(Account(server, false), out port);

                // The store raises its events on another thread; the line joins the PBX once registered.
                Assert.True(Engine.WaitFor(() => engine.Get<IExtensionContainer>().GetExtension("provider1") is VeltaBex.IOutsideLine));
            }
        }

        [Fact]
        public void TheAccountRegistersAtItsServerAnsweringTheDigestChallengeAndRenewsBeforeItExpires()
        {
            using (var server = new SipAgent())
            {
                int port;
                var engine = Start(Account(server, true), out port);

                var first = server.Receive("REGISTER sip:127.0.0.1:" + server.Port);
                Assert.Equal("", SipAgent.Header(first, "Authorization"));
                server.Reply(first, "401 Unauthorized", "WWW-Authenticate: Digest realm=\"provider.test\", nonce=\"n1\", qop=\"auth\"\r\n");
                var second = server.Receive("REGISTER");
                var auth = Regex.Matches(SipAgent.Header(second, "Authorization"), "(\\w+)=\"?([^\",]*)").Cast<Match>().ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
                Assert.Equal("1001", auth["username"]);
                Assert.Equal(Md5(Md5("1001:provider.test:pw1001") + ":n1:" + auth["nc"] + ":" + auth["cnonce"] + ":auth:" + Md5("REGISTER:" + auth["uri"])), auth["response"]);
                Assert.Equal(SipAgent.Header(first, "Call-ID"), SipAgent.Header(second, "Call-ID"));
                server.Reply(second, "200 OK", "Contact: " + SipAgent.Header(second, "Contact") + ";expires=2\r\n");

                Assert.True(Engine.WaitFor(() => engine.Get<IExtensionContainer>().GetExtension("provider1") is VeltaBex.IOutsideLine));
                var line = (ISIPClientExtension)engine.Get<IExtensionContainer>().GetExtension("provider1");
                Assert.Equal(RegState.RegistrationSucceeded, line.RegState);
                // Granted 2 s: the account registers again before they run out.
                Assert.Equal(SipAgent.Header(first, "Call-ID"), SipAgent.Header(server.Receive("REGISTER"), "Call-ID"));
            }
        }

        /// <summary>A provider given by its address alone and the form's remote port registers at that port.</summary>
        [Fact]
        public void TheAccountRegistersAtTheRemotePort()
        {
            using (var server = new SipAgent())
            {
                int port;
                Start(new VoIPProviderConfig { ID = "provider1", Username = "1001", AuthName = "1001", Password = "pw1001", Domain = "127.0.0.1", RemotePort = server.Port,
                    RegisterWithDomain = true, IPAddress = VoIPProviderConfig.IPAddressDiscoverMethod.Local }, out port);

                server.Receive("REGISTER sip:127.0.0.1:" + server.Port);
            }
        }

        [Fact]
        public void ACallToTheLineGoesToTheServerAndTheServersCallComesInFromTheLine()
        {
            using (var server = new SipAgent())
            {
                int port;
                var engine = Start(Account(server, false), out port);
                Assert.True(Engine.WaitFor(() => engine.Get<IExtensionContainer>().GetExtension("provider1") != null));
                var phone = new Phone("1001") { AutoAnswer = true };
                engine.Get<IExtensionContainer>().TryAddExtension(phone);

                var call = engine.Get<IPBXCallFactory>().CreateServerCall(phone, "555123");
                engine.Get<ICallManager>().RouteCall(call, new Destination("provider1") { DialInfo = new DialInfo("555123", "1001") });
                var invite = server.Receive("INVITE sip:555123@127.0.0.1:" + server.Port);
                Assert.StartsWith("<sip:1001@127.0.0.1:" + server.Port + ">", SipAgent.Header(invite, "From"));
                server.Reply(invite, "407 Proxy Authentication Required", "Proxy-Authenticate: Digest realm=\"provider.test\", nonce=\"n2\"\r\n");
                server.Receive("ACK");
                var authorized = server.Receive("INVITE");
                Assert.Contains("username=\"1001\"", SipAgent.Header(authorized, "Proxy-Authorization"));
                server.Reply(authorized, "200 OK", "Contact: <sip:555123@127.0.0.1:" + server.Port + ">\r\n");
                Assert.True(Engine.WaitFor(() => call.CallState == CallState.InCall));
                call.HangUp();
                server.Receive("BYE");

                // The server calls the account: the call comes from the line, to the number it names.
                server.Peer = new System.Net.IPEndPoint(System.Net.IPAddress.Loopback, port);
                server.Request("INVITE", "sip:1001@127.0.0.1:" + port, "0612345678", "in1", 1);
                server.Receive("SIP/2.0 200");
                var incoming = Assert.Single(phone.Calls);
                Assert.Equal("0612345678", incoming.DialInfo.CallerID);
                Assert.Equal("provider1", engine.Get<ICallManager>().ActiveSessions.Single().CallerInfo.Owner.ExtensionID);
            }
        }

        /// <summary>Changing how the line finds its public address makes the line again, so the new NAT setting is the one in force.</summary>
        [Fact]
        public void ChangingTheIPDiscoveryMethodRecreatesTheLineWithTheNewNatSetting()
        {
            using (var server = new SipAgent())
            {
                int port;
                var engine = Start(Account(server, false), out port);
                Assert.True(Engine.WaitFor(() => engine.Get<IExtensionContainer>().GetExtension("provider1") is VeltaBex.IOutsideLine));

                var changed = Account(server, false);
                changed.IPAddress = VoIPProviderConfig.IPAddressDiscoverMethod.STUNDiscoverServer;
                ServiceLocator.GetService<IVoIPProviderConfigStore>().Modify(changed);

                Assert.True(Engine.WaitFor(() =>
                {
                    var line = engine.Get<IExtensionContainer>().GetExtension("provider1") as ISIPClientExtension;
                    return line != null && line.Config.NatConfig.TraversalMethodType == NatTraversalMethod.Stun;
                }));
            }
        }
    }
}
