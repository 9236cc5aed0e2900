using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using TransportType = Ozeki.Network.TransportType;
using Ozeki.VoIP.PBX.Configuration;
using Ozeki.VoIP.PBX.Services;
using PluginTests;
using GarmeNia;
using GarmeNia.ServiceLocator;
using GarmeNia.Util.Log;
using GarmeNia.Util.PacketLog;
using IxvaVia;
using PacketDotNet;
using SharpPcap;
using SharpPcap.LibPcap;
using VeltaBex.Config.ACL;
using VeltaBex.Config.DialPlan;
using VeltaBex.Config.PBX;
using VeltaBex.Config.SIP;
using VeltaBex.Config.SIPTrunk;
using EltaTor.Templates.Notifications;
using GarmeNia.WCF;
using TalveRia.GUI;
using ZenvoNo.GUI.SIPExtension;
using Xunit;

namespace ZenvoNo.Tests
{
    public class PbxModuleTests
    {
        [Fact]
        public void StartSeedsTheAclProfilesAndResetsAnInvalidRtpRange()
        {
            var pbx = Pbx.StartModule(() =>
            {
                var store = ServiceLocator.GetService<IPBXConfigStore>();
                var config = store.Settings;
                config.MinRTPPort = 12000;
                config.MaxRTPPort = 10000;
                store.Settings = config;
            });
            pbx.Stop();

            var configStore = ServiceLocator.GetService<IPBXConfigStore>();

            Assert.Equal(5000, configStore.Settings.MinRTPPort);
            Assert.Equal(10000, configStore.Settings.MaxRTPPort);
            var acl = ServiceLocator.GetService<IACLConfigStore>();
            Assert.Equal("Admin Profile", acl.Get("007").ProfileName);
            Assert.False(acl.Get("008").AllowCallControl);
        }

        [Fact]
        public void OnACleanInstallTheErrorReportIsGenerated()
        {
            // Logs/System is log4net's, which the service configures.
            Directory.CreateDirectory(Path.Combine(LocationHelper.InstallDirectory, "Logs", "System"));
            foreach (var folder in new[] { "Database", "Logs/Packet", "ErrorReport" })
                if (Directory.Exists(Path.Combine(LocationHelper.InstallDirectory, folder)))
                    Directory.Delete(Path.Combine(LocationHelper.InstallDirectory, folder), true);
            var pbx = Pbx.StartModule();
            try
            {
                ErrorReportGenerator.GenerateReportPackage("clean", "Calls drop after 30 s");

                Assert.True(SpinWait.SpinUntil(() => ErrorReportGenerator.GetCurrentGenerationState("clean") == "Success", 30000), ErrorReportGenerator.GetCurrentGenerationState("clean"));
            }
            finally
            {
                pbx.Stop();
            }
        }

        [Fact]
        public void ANewSIPListenPortIsOpenedByReinitializing()
        {
            var pbx = Pbx.StartModule();
            try
            {
                var configStore = ServiceLocator.GetService<IPBXConfigStore>();
                // As the preferences page saves: a new configuration, here with a second UDP port.
                string address = ServiceLocator.GetService<IConfigurator>().ListenedEndpoints.First().Address;
                var config = new PBXConfig();
                config.ListenedPorts.Clear();
                config.ListenedPorts.Add(new TransportInfoConfig(address, TransportType.Udp, 5060, true));
                config.ListenedPorts.Add(new TransportInfoConfig(address, TransportType.Udp, 5091, true));
                configStore.Settings = config;
                // The PBX answers a SIP OPTIONS on the new port once it is reinitialized.
                var endpoint = new IPEndPoint(IPAddress.Parse(address), 5091);
                var options = Encoding.ASCII.GetBytes("OPTIONS sip:" + address + ":5091 SIP/2.0\r\nVia: SIP/2.0/UDP " + address + ":5092;branch=z9hG4bK1\r\n" +
                    "From: <sip:test@" + address + ">;tag=1\r\nTo: <sip:" + address + ">\r\nCall-ID: reinit\r\nCSeq: 1 OPTIONS\r\nContent-Length: 0\r\n\r\n");
                bool listening = false;
                using (var client = new UdpClient(new IPEndPoint(IPAddress.Parse(address), 5092)) { Client = { ReceiveTimeout = 1000 } })
                    for (int i = 0; i < 30 && !listening; i++)
                    {
                        client.Send(options, options.Length, endpoint);
                        try { listening = Encoding.ASCII.GetString(client.Receive(ref endpoint)).StartsWith("SIP/2.0 200"); }
                        catch (SocketException) { }
                    }
                Assert.True(listening);
            }
            finally
            {
                pbx.Stop();
            }
        }

        // The notice's link that applies TLS adds TLS on 5061 beside the SIP ports already listened on.
        [Fact]
        public void EnablingTLSKeepsTheListenedPorts()
        {
            var pbx = Pbx.StartModule();
            try
            {
                new global::ZenvoNo.GUI.PBXGUIService().EnableTLS();
                var ports = ServiceLocator.GetService<IPBXConfigStore>().Settings.ListenedPorts;
                Assert.Contains(ports, p => p.TransportType == TransportType.Udp && p.Port == 5060 && p.Enabled);
                Assert.Contains(ports, p => p.TransportType == TransportType.Tls && p.Port == 5061 && p.Enabled);
            }
            finally
            {
                pbx.Stop();
            }
        }

        [Fact]
        public void ACallFromAPSTNGatewayComesInFromItsLineAndOneFromAnotherAddressIsChallenged()
        {
            var pbx = StartWithGateway();
            try
            {
                var desk = new Phone("700");
                ServiceLocator.GetService<IExtensionContainer>().TryAddExtension(desk);
                var sip = ServiceLocator.GetService<IConfigurator>().ListenedEndpoints.First(e => e.Transport == TransportType.Udp);
                using (var gateway = new SipAgent { Peer = new IPEndPoint(IPAddress.Parse(sip.Address), sip.Port) })
                using (var other = new SipAgent("127.0.0.3") { Peer = gateway.Peer })
                {
                    gateway.Request("INVITE", "sip:2001@" + sip.Address, "0301234567", "gateway-call", 1);
                    gateway.Receive("SIP/2.0 180");
                    Assert.Single(desk.Calls);
                    Assert.Equal("pstn1", ServiceLocator.GetService<ICallManager>().ActiveSessions.Single().CallerInfo.Owner.ExtensionID);

                    other.Request("INVITE", "sip:2001@" + sip.Address, "0301234567", "other-call", 1);
                    Assert.Contains("WWW-Authenticate", other.Receive("SIP/2.0 401"));
                }
            }
            finally
            {
                pbx.Stop();
            }
        }

        // With network capture on, the PBX's SIP/RTP filter passes a call's SIP packets to the packet logger, and when the call
        // ends the capture file, named by the Call-ID without its last character, is placed under the call's master session.
        [Fact]
        public void ACallsSIPPacketsAreCapturedAndPlacedUnderItsMasterSessionWhenItEnds()
        {
            var pbx = StartWithGateway(() =>
            {
                var log = ServiceLocator.GetService<ILogConfigStore>();
                var config = log.Settings;
                config.NetworkCaptureEnabled = true;
                log.Settings = config;
            });
            var packetLogger = ServiceLocator.GetService<IPacketLogger>();
            ((ICoreService)packetLogger).Start();
            string completed = null, master;
            packetLogger.CaptureCompleted += (s, e) => completed = e.Item;
            try
            {
                ServiceLocator.GetService<IExtensionContainer>().TryAddExtension(new Phone("700"));
                var sip = ServiceLocator.GetService<IConfigurator>().ListenedEndpoints.First(e => e.Transport == TransportType.Udp);
                using (var gateway = new SipAgent { Peer = new IPEndPoint(IPAddress.Parse(sip.Address), sip.Port) })
                {
                    gateway.Request("INVITE", "sip:700@" + sip.Address, "0301234567", "packet-log-call", 1);
                    gateway.Receive("SIP/2.0 180");
                    master = ServiceLocator.GetService<ICallManager>().ActiveSessions.Single().MasterSessionID;
                    gateway.Request("CANCEL", "sip:700@" + sip.Address, "0301234567", "packet-log-call", 1);
                    Assert.True(SpinWait.SpinUntil(() => completed == master, 10000));
                }

                var file = new CaptureFileReaderDevice(Path.Combine(LogPathHelper.GetPacketLogPath(), master, "packet-log-cal.pcap"));
                file.Open();
                PacketCapture packet;
                Assert.Equal(GetPacketStatus.PacketRead, file.GetNextPacket(out packet));
                Assert.StartsWith("INVITE sip:700@", Encoding.ASCII.GetString(packet.GetPacket().GetPacket().Extract<UdpPacket>().PayloadData));
                file.Close();
            }
            finally
            {
                ((ICoreService)packetLogger).Stop();
                pbx.Stop();
            }
        }

        // A details page asks its GUI service over WCF for the notices: an outside line with no rule is told it has
        // no outbound and no inbound rule, an extension only that its phone has never registered.
        [Fact]
        public void TheRuleNoticesGoToAnOutsideLineWithNoRuleAndNotToAnExtension()
        {
            var pbx = StartWithGateway(() =>
            {
                ServiceLocator.GetService<ISIPTrunkConfigStore>().Add(new PSTNConfig("pstn2") { Mode = PSTNMode.SIPTrunk, GatewayAddress = "127.0.0.1", GatewayPort = 5071, Enabled = true });
                ServiceLocator.GetService<ISIPExtensionConfigStore>().Add(new SIPExtensionInfo("2000", "2000", "pw2000", true));
            });
            try
            {
                using (new WcfService(typeof(ISIPTrunkingGUIService), Type.GetType("TalveRia.GUI.SIPTrunkProvider, TalveRia", true)))
                using (var line = WCFChannelFactory.CreateChannel<ISIPTrunkingGUIService>())
                    Assert.Equal(new[] { NotificationTypes.OutboundCallRule, NotificationTypes.InboundCallRule }, line.Service.GetNotifications("pstn2").Select(n => n.Type).ToArray());
                using (new WcfService(typeof(ISIPExtensionGUIService), typeof(SIPExtensionProvider)))
                using (var extension = WCFChannelFactory.CreateChannel<ISIPExtensionGUIService>())
                    Assert.Equal(new[] { NotificationTypes.Normal }, extension.Service.GetNotifications("2000").Select(n => n.Type).ToArray());
            }
            finally
            {
                pbx.Stop();
            }
        }

        /// <summary>The PBX with a PSTN device in SIP trunk (gateway) mode at 127.0.0.1, and a rule that takes only its calls.</summary>
        private static global::ZenvoNo.ZenvoNo StartWithGateway(Action configure = null)
        {
            return Pbx.StartModule(() =>
            {
                ServiceLocator.GetService<ISIPTrunkConfigStore>().Add(new PSTNConfig("pstn1") { Mode = PSTNMode.SIPTrunk, GatewayAddress = "127.0.0.1", GatewayPort = 5070, Enabled = true });
                ServiceLocator.GetService<IDialplanConfigStore>().Add(new RuleInfo(new RuleSource(SourceType.OutsideLine, "pstn1"), new RuleDestination(DestinationType.Extension, "700"), RuleScope.Calls));
                if (configure != null)
                    configure();
            }, Type.GetType("TalveRia.SIPTrunkConverter, TalveRia", true), Type.GetType("TalveRia.Config.SIPTrunkConfigStore, TalveRia", true));
        }
    }
}
