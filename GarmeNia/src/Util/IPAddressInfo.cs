using System.Linq;

namespace GarmeNia.Util
{
    public static class IPAddressInfo
    {
        /// <summary>
        /// The first non-loopback IPv4 address of this machine, or null when it has none.
        /// </summary>
        public static string GetIpAddress()
        {
            return NetworkHelper.GetAddresses().FirstOrDefault(a => !a.StartsWith("127."));
        }
    }
}
