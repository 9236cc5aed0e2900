using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace GarmeNia.Util.Network
{
    public static class IPEndPointResolver
    {
        /// <summary>
        /// Endpoint for an IP address or a host name (first IPv4 address DNS gives); null when the
        /// host cannot be resolved.
        /// </summary>
        public static IPEndPoint CreateIPEndPoint(string host, int port)
        {
            IPAddress address;
            if (IPAddress.TryParse(host, out address))
                return new IPEndPoint(address, port);
            try
            {
                address = Dns.GetHostAddresses(host).FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork);
            }
            catch (Exception)
            {
                return null;
            }
            return address == null ? null : new IPEndPoint(address, port);
        }
    }
}
