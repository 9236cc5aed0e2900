/*
 * Finds the local IPv4 address, if any, whose subnet contains a given address.
 * GetNetworkInformation walks every network interface and its unicast addresses, skipping any that
 * are not IPv4. It returns the first address whose mask places the target in the same subnet.
 * NetworkInfo carries the outcome as a flag plus that local address and its mask.
 */
using GarmeNia.Network;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace ZenvoNo.Util
{
    static class NetworkHelper
    {
        public static NetworkInfo GetNetworkInformation(IPAddress address)
        {
            foreach (var nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                foreach (var info in nic.GetIPProperties().UnicastAddresses)
                {
                    if (info.Address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        // The first match in enumeration order wins; later interfaces are not
                        // checked.
                        if(address.IsInSameSubnet(info.Address, info.IPv4Mask))
                        {
                            return new NetworkInfo(true, info.Address, info.IPv4Mask);
                        }
                    }
                }
            }

            // When nothing matches, IsLocalNetworkAddress is false and the address and mask are
            // null, so check the flag before using them.
            return new NetworkInfo(false, null, null);
        }
    }

    /// <summary>
    /// Values are set only through the constructor because the setters are private.
    /// </summary>
    class NetworkInfo
    {
        public NetworkInfo(bool isLocalAddress, IPAddress localAddress, IPAddress netMask)
        {
            this.IsLocalNetworkAddress = isLocalAddress;
            this.LocalAddress = localAddress;
            this.NetMask = netMask;
        }

        public bool IsLocalNetworkAddress { get; private set; }
        public IPAddress LocalAddress { get; private set; }
        public IPAddress NetMask { get; private set; }
    }
}
