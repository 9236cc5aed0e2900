using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace GarmeNia.Util
{
    public static class NetworkHelper
    {
        /// <summary>
        /// IPv4 addresses of the network interfaces that are up, loopback included.
        /// </summary>
        public static List<string> GetAddresses()
        {
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up || n.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                .Where(a => a.Address.AddressFamily == AddressFamily.InterNetwork)
                .Select(a => a.Address.ToString()).Distinct().ToList();
        }

        public static bool IsIpAddressValid(string address)
        {
            IPAddress ip;
            return IPAddress.TryParse(address, out ip);
        }

        public static IPAddress GetNetworkAddress(IPAddress address, IPAddress mask)
        {
            return new IPAddress(ToBytes(ToUInt(address) & ToUInt(mask)));
        }

        /// <summary>
        /// Every host address of an IPv4 network, without the network and broadcast addresses.
        /// </summary>
        public static IEnumerable<IPAddress> GetAllIPv4Addresses(IPAddress network, IPAddress mask)
        {
            uint first = ToUInt(network) & ToUInt(mask);
            uint last = first | ~ToUInt(mask);
            for (uint i = first + 1; i < last; i++)
                yield return new IPAddress(ToBytes(i));
        }

        private static uint ToUInt(IPAddress address)
        {
            var b = address.GetAddressBytes();
            return (uint)(b[0] << 24 | b[1] << 16 | b[2] << 8 | b[3]);
        }

        private static byte[] ToBytes(uint value)
        {
            return new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
        }
    }
}
