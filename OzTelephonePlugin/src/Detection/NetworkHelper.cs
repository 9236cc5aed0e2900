/*
 * IPv4 subnet arithmetic for discovery: network and broadcast addresses computed by masking byte
 * by byte, and the full list of addresses between them.
 */
using log4net;
using GarmeNia;
using OzTelephonePlugin.Log;
using System;
using System.Collections.Generic;
using System.Net;

namespace OzTelephonePlugin.Detection
{
	public class NetworkHelper
	{
		public static IEnumerable<IPAddress> GetAllIPv4Addresses(IPAddress networkAddress, IPAddress subnetMask)
		{
			var ipBytes = networkAddress.GetAddressBytes();
			var broadcastBytes = GetBroadcastAddress(networkAddress, subnetMask).GetAddressBytes();

			int numberOfProbes = 1;
			for (var i = 0; i < 4; i++)
			{
				// Only sizes the list; each factor is the number of values that octet takes.
				numberOfProbes *= (broadcastBytes[i] - ipBytes[i] + 1);
			}

			var addresses = new List<IPAddress>(numberOfProbes);

			for (int octet1 = ipBytes[0]; octet1 <= broadcastBytes[0]; octet1++)
			{
				for (int octet2 = ipBytes[1]; octet2 <= broadcastBytes[1]; octet2++)
				{
					for (int octet3 = ipBytes[2]; octet3 <= broadcastBytes[2]; octet3++)
					{
						for (int octet4 = ipBytes[3]; octet4 <= broadcastBytes[3]; octet4++)
						{
							addresses.Add(new IPAddress(new byte[4] { (byte)octet1, (byte)octet2, (byte)octet3, (byte)octet4 }));
						}
					}
				}
			}

			return addresses;
		}

		public static IPAddress GetBroadcastAddress(IPAddress address, IPAddress subnetMask)
		{
			var ipAdressBytes = address.GetAddressBytes();
			var subnetMaskBytes = subnetMask.GetAddressBytes();

			if (ipAdressBytes.Length != subnetMaskBytes.Length)
			{
				throw new ArgumentException("Lengths of IP address and subnet mask do not match.");
			}

			var broadcastAddress = new byte[ipAdressBytes.Length];
			for (var i = 0; i < broadcastAddress.Length; i++)
			{
				broadcastAddress[i] = (byte)(ipAdressBytes[i] | (subnetMaskBytes[i] ^ 255));
			}

			return new IPAddress(broadcastAddress);
		}

		public static IPAddress GetNetworkAddress(IPAddress address, IPAddress subnetMask)
		{
			var ipAdressBytes = address.GetAddressBytes();
			var subnetMaskBytes = subnetMask.GetAddressBytes();

			if (ipAdressBytes.Length != subnetMaskBytes.Length)
			{
				throw new ArgumentException("Lengths of IP address and subnet mask do not match.");
			}

			var networkAddress = new byte[ipAdressBytes.Length];
			for (var i = 0; i < networkAddress.Length; i++)
			{
				networkAddress[i] = (byte)(ipAdressBytes[i] & subnetMaskBytes[i]);
			}

			return new IPAddress(networkAddress);
		}
	}
}
