using System.Net;

namespace GarmeNia.Util.PacketLog
{
    /// <summary>
    /// One captured packet as filters see it.
    /// </summary>
    public class PacketFilterInfo
    {
        public IPAddress SourceAddress { get; set; }

        public int SourcePort { get; set; }

        public IPAddress DestinationAddress { get; set; }

        public int DestinationPort { get; set; }

        public byte[] PacketPayload { get; set; }

        public string ParsedPacketStr { get; set; }
    }
}
