using System.Net;

namespace GarmeNia.Network
{
    public static class IPAddressExtensions
    {
        /// <summary>
        /// True when both addresses have the same bytes under the mask. Addresses of different
        /// families or lengths, or a null mask, are never in the same subnet.
        /// </summary>
        public static bool IsInSameSubnet(this IPAddress address, IPAddress other, IPAddress mask)
        {
            if (address == null || other == null || mask == null) return false;
            byte[] a = address.GetAddressBytes(), b = other.GetAddressBytes(), m = mask.GetAddressBytes();
            if (a.Length != b.Length || a.Length != m.Length) return false;
            for (int i = 0; i < a.Length; i++)
                if ((a[i] & m[i]) != (b[i] & m[i])) return false;
            return true;
        }
    }
}
