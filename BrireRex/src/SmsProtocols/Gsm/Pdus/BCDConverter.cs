using System;

namespace BrireRex.SmsProtocols.Gsm.Pdus
{
	/// <summary>
	/// Handles BCD octets (reverse octets, also know as semi octets) conversion. Used to represent phone numbers 
	/// and time stamps.
	/// </summary>
	internal class BCDConverter
	{
		/// <summary>
		/// Decodes the given bcd hex string to normal string.
		/// </summary>
		/// <param name="bcdHSting">String to decode.</param>
		/// <returns>Normal string representation of the given string.</returns>
		public static string DecodeBcdOctetsToSting(string bcdHSting)
		{
			string normString = "";
			for (int i = 0; i < bcdHSting.Length; i += 2)
			{
				// Swaps each pair of characters, for example "2143" becomes "1234". An odd length
				// throws on the last pair. Padding 'F' is kept, not stripped.
				normString = normString + bcdHSting.Substring(i + 1, 1) + bcdHSting.Substring(i, 1); 
			}
			return normString;
		}
		
		/// <summary>
		/// Decodes one octet of the given BCD string to int.
		/// </summary>
		/// <param name="bcdHSting">The bcd string.</param>
		/// <param name="index">Position of the octet; advanced past it.</param>
		/// <returns>Int.</returns>
		public static int GetIntFromBCDString(string bcdHSting, ref int index)
		{
			// Reads the pair at index with its digits swapped, for example "21" gives 12. A
			// non-digit, such as padding 'F', throws.
			int res = int.Parse(bcdHSting.Substring(index + 1, 1) + bcdHSting.Substring(index, 1));
			index += 2;
			return res;
		}
		
		/// <summary>
		/// Converts a hexstring into BCD octets.
		/// </summary>
		/// <param name="data">Hex string.</param>
		public static string EncodeToBcdOctets(string data)
		{
			// Odd input is padded first, for example "123" becomes "123F" and then "21F3".
			if (data.Length % 2 != 0) //padd with 'F' if needed
			{
				data += "F";
			}
			string bcdOctets = string.Empty;
			for (int i = 0; i < data.Length; i += 2)
			{
				bcdOctets = bcdOctets + data.Substring(i + 1, 1) + data.Substring(i, 1);
			}
			return bcdOctets;
		}
	}
}
