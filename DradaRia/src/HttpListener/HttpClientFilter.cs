/*
 * Decides whether a remote IP address may use the HTTP interface, based on allow and deny lists
 * read from the HTTP settings store. Each entry is either a single address or an address with a
 * prefix length. LoadAddresses parses the entries into IPWithMask pairs, and IsAllowed checks the
 * deny list before the allow list. Both lists are loaded in the constructor and rebuilt whenever
 * the store raises SettingsChanged.
 */
using DradaRia.Config;
using VeltaBex.Config.HTTP;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Net;

namespace DradaRia.HttpListener
{
    [Export(typeof(IHttpClientFilter))]
    class HttpClientFilter : IHttpClientFilter
    {
        private readonly IHttpConfigStore _configStore;
        /// <summary>
        /// Holds the parsed allow entries. An empty list means every address that is not denied is
        /// accepted, as IsAllowed shows.
        /// </summary>
        private List<IPWithMask> allowedAddresses = new List<IPWithMask>();
        private List<IPWithMask> deniedAddresses = new List<IPWithMask>();

        public HttpClientFilter()
        {
            // Both lists are filled before the handler is subscribed, so IsAllowed has data as
            // soon as construction finishes.
            _configStore = ServiceLocator.GetService<IHttpConfigStore>();
            LoadAddresses(_configStore.Settings.Allow, allowedAddresses);
            LoadAddresses(_configStore.Settings.Deny, deniedAddresses);
            _configStore.SettingsChanged += ConfigStoreOnSettingsChanged;
        }

        /// <summary>
        /// Pairs an address with a subnet mask. A null Mask means the entry matches one exact
        /// address only.
        /// </summary>
        private class IPWithMask 
        {
            public IPAddress Address;
            public IPAddress Mask;

            public IPWithMask(IPAddress address, IPAddress mask)
            {
                Address = address;
                Mask = mask;
            }

            public bool IsInSameSubnet(IPAddress remoteAddress)
            {

                // Entries written without a prefix length carry no mask and match by plain
                // equality.
                if (Mask == null)
                {
                    return Address.Equals(remoteAddress);
                }
                IPAddress subnetId = GetNetworkAddress(remoteAddress, Mask);
                // Null means the address and the mask differ in byte length, as with an IPv6
                // remote address against the four-byte masks this class builds. Such an address
                // never matches.
                if (subnetId == null)
                {
                    return false;
                }
                if (subnetId.Equals(Address))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Builds a four-byte IPv4 mask from a prefix length. Lengths below 2 give null, which
        /// LoadAddresses counts as an invalid entry.
        /// </summary>
        private static IPAddress CreateSubnetMask(int netPartLength)
        {
            if (netPartLength < 2)
            {
                return null;
            }
            byte[] bytes = new byte[4];
            // Bytes that lie fully inside the prefix become 255, bytes past it become 0, and the
            // byte where the prefix ends gets leading ones. For /20, bytes 0 and 1 are 255, byte 2
            // is 11110000 = 240 and byte 3 is 0, giving 255.255.240.0.
            for (int i = 0; i < 4; i++)
            {
                if (i * 8 + 8 <= netPartLength)
                {
                    bytes[i] = 255;
                }
                else if (i * 8 > netPartLength)
                {
                    bytes[i] = 0;
                }
                else
                {
                    // When the prefix ends on a byte boundary, for example /16 at byte 2,
                    // oneLength is 0 and the padded string is all zeros.
                    int oneLength = netPartLength - i * 8;
                    string binaryMask = string.Empty.PadLeft(oneLength, '1').PadRight(8, '0');
                    bytes[i] = Convert.ToByte(binaryMask, 2);
                }
            }
            return new IPAddress(bytes);
        }

        /// <summary>
        /// ANDs each address byte with the matching mask byte. Returns null when the two byte
        /// arrays differ in length.
        /// </summary>
        public static IPAddress GetNetworkAddress(IPAddress address, IPAddress subnetMask)
        {
            byte[] ipAddressBytes = address.GetAddressBytes();
            byte[] subnetMaskBytes = subnetMask.GetAddressBytes();

            if (ipAddressBytes.Length != subnetMaskBytes.Length)
                return null;

            byte[] networkAddress = new byte[ipAddressBytes.Length];
            for (int i = 0; i < networkAddress.Length; i++)
            {
                networkAddress[i] = (byte)(ipAddressBytes[i] & (subnetMaskBytes[i]));
            }
            return new IPAddress(networkAddress);
        }

        /// <summary>
        /// Fills complete new lists before replacing the fields. IsAllowed reads each field once
        /// per loop, so it never enumerates a list while that list is being filled, which would
        /// throw.
        /// </summary>
        private void ConfigStoreOnSettingsChanged(object sender, ConfigurationChangedEventArgs<HttpSettings> e)
        {
            List<IPWithMask> newAllowed = new List<IPWithMask>();
            List<IPWithMask> newDenied = new List<IPWithMask>();
            LoadAddresses(e.NewConfig.Allow, newAllowed);
            LoadAddresses(e.NewConfig.Deny, newDenied);
            deniedAddresses = newDenied;
            allowedAddresses = newAllowed;
        }

        /// <summary>
        /// Clears the target list and fills it with parsed entries. Afterwards, every entry that
        /// failed to parse is removed from the passed set, which changes the settings collection it
        /// came from.
        /// </summary>
        private void LoadAddresses(HashSet<string> addressInfos, List<IPWithMask> addresses)
        {
            List<string> badAddresses = new List<string>();
            addresses.Clear();
            foreach (string info in addressInfos)
            {
                // An entry with exactly one '/' is an address plus a prefix length. Anything else,
                // including entries with several slashes, is parsed as a bare address.
                string[] parts = info.Split('/');
                if (parts.Length == 2)
                {
                    int length;
                    if (!int.TryParse(parts[1], out length))
                    {
                        badAddresses.Add(info);
                        continue;
                    }
                    IPAddress address;
                    if (!IPAddress.TryParse(parts[0], out address))
                    {
                        badAddresses.Add(info);
                        continue;
                    }
                    IPAddress subnetMask = CreateSubnetMask(length);
                    if (subnetMask == null)
                    {
                        badAddresses.Add(info);
                        continue;
                    }
                    addresses.Add(new IPWithMask(address, subnetMask));
                }
                else
                {
                    IPAddress address;
                    if (!IPAddress.TryParse(info, out address))
                    {
                        badAddresses.Add(info);
                        continue;
                    }
                    addresses.Add(new IPWithMask(address, null));
                }
            }
            // Removal waits until after the loop because changing a HashSet while enumerating it
            // throws.
            foreach (string address in badAddresses)
            {
                addressInfos.Remove(address);
            }
        }

        /// <summary>
        /// A null address is rejected. Deny entries take precedence, so an address matching any
        /// deny entry is refused even when an allow entry also matches.
        /// </summary>
        public bool IsAllowed(IPAddress remoteAddress)
        {
            if (remoteAddress == null)
            {
                return false;
            }
            foreach (IPWithMask info in deniedAddresses)
            {
                if (info.IsInSameSubnet(remoteAddress))
                {
                    return false;
                }
            }
            // With no allow entries, every address that is not denied passes. Once at least one
            // allow entry exists, only matching addresses pass.
            if (allowedAddresses.Count > 0)
            {
                foreach (IPWithMask info in allowedAddresses)
                {
                    if (info.IsInSameSubnet(remoteAddress))
                    {
                        return true;
                    }
                }
                return false;
            }
            return true;
        }
    }
}
