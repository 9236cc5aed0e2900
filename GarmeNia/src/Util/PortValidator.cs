using System.ComponentModel.Composition;
using System.Net;
using System.Net.Sockets;

namespace GarmeNia.Util
{
    /// <summary>
    /// A port is available when a socket can be bound to it on the given address right now.
    /// </summary>
    [Export(typeof(IPortValidator))]
    public class PortValidator : IPortValidator
    {
        public bool TCPPortIsAvailable(string address, int port)
        {
            return CanBind(address, port, SocketType.Stream, ProtocolType.Tcp);
        }

        public bool UDPPortIsAbailable(string address, int port)
        {
            return CanBind(address, port, SocketType.Dgram, ProtocolType.Udp);
        }

        private static bool CanBind(string address, int port, SocketType socketType, ProtocolType protocolType)
        {
            var ip = IPAddress.Parse(address);
            using (var socket = new Socket(ip.AddressFamily, socketType, protocolType))
            {
                try
                {
                    socket.Bind(new IPEndPoint(ip, port));
                    return true;
                }
                catch (SocketException)
                {
                    return false;
                }
            }
        }
    }
}
