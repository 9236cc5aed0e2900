using System;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using GarmeNia.Settings;
using GarmeNia.Util.Log;
using GarmeNia.Util.PacketLog;
using PacketDotNet;
using SharpPcap;
using SharpPcap.LibPcap;
using Xunit;

namespace GarmeNia.Tests
{
    public class PacketLoggerTests
    {
        [Fact]
        public void PassedPacketsAreWrittenAndPlacedUnderTheMasterSessionWhenTheFilterStops()
        {
            // The program's parts; the packet logger is not started as a core service, so no capture device is opened.
            ServiceLocator.ServiceLocator.ResetServiceResolver();
            ServiceLocator.ServiceLocator.SetServiceResolver(new PhoneSystemServiceResolver(
                new CompositionContainer(new TypeCatalog(typeof(SettingsManager), typeof(LogConfigStore), typeof(PacketLogger)))));
            var packetLogger = (PacketLogger)ServiceLocator.ServiceLocator.GetService<IPacketLogger>();
            var filter = new InviteFilter();
            packetLogger.RegisterPacketFilterClass(filter);
            string completed = null;
            packetLogger.CaptureCompleted += (s, e) => completed = e.Item;

            packetLogger.OnPacket(Udp("INVITE sip:2001@192.0.2.1 SIP/2.0\r\nCall-ID: c1\r\n\r\n"));
            packetLogger.OnPacket(Udp("OPTIONS sip:2001@192.0.2.1 SIP/2.0\r\n\r\n"));
            string master = Guid.NewGuid().ToString();
            filter.Stop(master);

            Assert.Equal(master, completed);
            var file = new CaptureFileReaderDevice(Path.Combine(LogPathHelper.GetPacketLogPath(), master, "c1.pcap"));
            file.Open();
            PacketCapture packet;
            Assert.Equal(GetPacketStatus.PacketRead, file.GetNextPacket(out packet));
            Assert.StartsWith("INVITE", Encoding.ASCII.GetString(packet.GetPacket().GetPacket().Extract<UdpPacket>().PayloadData));
            Assert.NotEqual(GetPacketStatus.PacketRead, file.GetNextPacket(out packet));
            file.Close();
        }

        private static RawCapture Udp(string payload)
        {
            var ip = new IPv4Packet(IPAddress.Parse("192.0.2.2"), IPAddress.Parse("192.0.2.1")) { PayloadPacket = new UdpPacket(5060, 5060) { PayloadData = Encoding.ASCII.GetBytes(payload) } };
            var ethernet = new EthernetPacket(new PhysicalAddress(new byte[6]), new PhysicalAddress(new byte[6]), EthernetType.IPv4) { PayloadPacket = ip };
            return new RawCapture(LinkLayers.Ethernet, new PosixTimeval(), ethernet.Bytes);
        }

        /// <summary>Passes a call's INVITE, into the file c1.</summary>
        private class InviteFilter : IPacketFilterClass
        {
            public bool Filtering { get; set; }
            public event EventHandler<PacketFilterResult> FilterStopped;

            public bool PassedByFilter(PacketFilterInfo info, out string fileName)
            {
                fileName = "c1";
                return info.ParsedPacketStr.StartsWith("INVITE") && info.DestinationPort == 5060;
            }

            public bool MasterSessionEnded(string masterSessionId) => true;

            public void Stop(string master) => FilterStopped(this, new PacketFilterResult("c1", master));
        }
    }
}
