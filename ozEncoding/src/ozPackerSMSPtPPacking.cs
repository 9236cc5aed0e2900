using System.Text;

namespace ozEncoding
{
	/// <summary>
	/// Packing of 7-bit text into octets as in SMS point-to-point messages (GSM 03.40).
	/// </summary>
	public static class ozPackerSMSPtPPacking
	{
		/// <summary>
		/// Unpacks octets (one char per octet value) into septets, least significant bits first,
		/// and decodes them as GSM 7-bit text. A last septet made of padding bits only is dropped.
		/// </summary>
		public static string UnPackGSM7BitString(string packed)
		{
			StringBuilder septets = new StringBuilder();
			int bits = 0, bitCount = 0;
			for(int i=0; i < packed.Length; i++)
			{
				bits |= (packed[i] & 0xFF) << bitCount;
				bitCount += 8;
				while(bitCount >= 7)
				{
					septets.Append((char)(bits & 0x7F));
					bits >>= 7;
					bitCount -= 7;
				}
			}
			if(packed.Length % 7 == 0 && septets.Length > 0 && septets[septets.Length - 1] == '\0')
			{
				septets.Length--;
			}
			return ozEncoding.GSM7bit.GetDecodedString(septets.ToString());
		}
	}
}
