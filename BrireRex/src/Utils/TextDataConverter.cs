/*
 * Converts between text and GSM 7-bit packed data, in which eight 7-bit septets fill seven octets.
 * OctetsToSeptetsStr unpacks a hex octet string into one char per septet. SeptetStringToOctetsHex
 * and SeptetStringToOctetbytes pack chars into hex or bytes, and encode7Bit packs bit by bit with
 * an optional starting offset. The bit work goes through strings of '0' and '1' built by IntToBin
 * and read back by BinToInt.
 */
using BrireRex.SmsProtocols.Gsm.Pdus;
using System;

namespace BrireRex.Utils
{
  public class TextDataConverter
  {
    /// <summary>
    /// Convert octets to septets.
    /// </summary>
    /// <param name="hexString">Hexadecimal string</param>
    /// <returns>Binary septet string</returns>
    public static string OctetsToSeptetsStr(string hexString)
    {
      byte[] bArray = StringHelper.GetBytesFromHexStringFast(hexString);
      if (bArray == null)
      {
        return string.Empty;
      }
      string sep = string.Empty;
      string lastDatabit12 = string.Empty;

      int i = 0;
      for (; i < bArray.Length; i++)
      {
        string datain7 = IntToBin(bArray[i], 8);
        string twobit = string.Empty;
        // IntToBin writes the most significant bit first, so this takes the low 7 - i%7 bits of
        // octet i. Example: 0x41 is "01000001"; at i=0 this gives "1000001", which is 'A'.
        string databit = datain7.Substring(01 + i % 7, 7 - i % 7);
        if (i != 0 && i % 7 != 0)
        {
          // The carried high bits of the previous octet are the septet's upper part, so they go
          // after the new low bits in the string.
          twobit = databit + lastDatabit12;
        }
        else
        {
          if (i != 0)
          {
            // At each 7-octet boundary the carry holds a whole seventh septet, which is emitted
            // before the new octet's septet.
            sep += (char)BinToInt(lastDatabit12);
          }
          twobit = databit;
        }
        lastDatabit12 = datain7.Substring(0, i % 7 + 1);
        sep += ((char)BinToInt(twobit));
      }
      // The carry left after a multiple of seven octets is kept only if it is not zero, so
      // all-zero fill bits do not add a character.
      if (i != 0 && i % 7 == 0 && lastDatabit12 != "0000000")
      {
        sep += (char)BinToInt(lastDatabit12);
      }
      return sep;
    }

    /// <summary>
    /// Convert septets to octets.  
    /// </summary>
    /// <param name="data"></param>
    /// <returns>Hexadecimal string</returns>
    public static string SeptetStringToOctetsHex(string data)
    {
      string res = string.Empty;
      string lastbit1 = string.Empty;
      for (int i = 0; i < data.Length; i++)
      {
        string datain8 = IntToBin((byte)(data[i] & 0x7F), 7);
        if (i != 0 && i % 8 != 0)
        {
          // The low i%8 bits of this septet, joined to the previous carry, complete one octet.
          // Example: for "AB", the low bit of B (0) plus A's "1000001" gives 0x41.
          string fullbyte = datain8.Substring(7 - (i % 8)) + lastbit1;
          res += BinToInt(fullbyte).ToString("X2");
        }
        // The remaining high bits become the next carry. At i%8 == 7 the carry is empty, so every
        // eighth char adds no extra octet. In "AB" the carry is B's upper six bits, which make the
        // final 0x21, so the result is "4121".
        lastbit1 = datain8.Substring(0, 7 - (i % 8));
        if (i == data.Length - 1)
        {
          if (lastbit1 != string.Empty)
            res += BinToInt(lastbit1).ToString("X2");
        }
      }
      return res;
    }

    private static byte getBit(byte b, int pos)
    {
      return (byte)((b >> pos) & 0x01);
    }

    /// <summary>
    /// usedBits is how many low bits of the first output byte are already taken, so packing
    /// starts after them.
    /// </summary>
    public static string encode7Bit(string smsText, int usedBits)
    {
      string retval = "";
      byte octet = 0;
      // Example: usedBits 1 makes the first septet start at bit 1, leaving bit 0 clear.
      int freeBits = 8 - usedBits;
      int slen = smsText.Length;
      bool octetFull = false;
      for (int i = 0; i < slen; i++)
      {
        // The cast keeps only the low byte of each char, and only bits 0 to 6 are packed.
        byte c = (byte)smsText[i];

        for (int j = 0; j < 7; j++)
        {
          byte bit = getBit(c, j);

          octetFull = putInOctet(ref octet, bit, ref freeBits);
          if (octetFull)
          {
            retval = retval + (char)octet;
            octet = 0;
            freeBits = 8;
          }
        }
      }
      // A partly filled last octet is emitted. Empty text also emits one zero char, because no
      // octet was ever completed.
      if (octetFull == false)
      {
        retval = retval + (char)octet;
      }

      return retval;
    }

    private static bool putInOctet(ref byte octet, byte bit, ref int freeBits)
    {
      // Bits fill from the least significant end: the next free position is 8 - freeBits.
      bit <<= (8 - freeBits);
      octet |= bit;
      freeBits--;
      if (freeBits == 0)
      {
        return true;
      }

      return false;
    }

    public static byte[] SeptetStringToOctetbytes(string data)
    {
      string hexString = SeptetStringToOctetsHex(data);
      return StringHelper.GetBytesFromHexStringFast(hexString);
    }

    public static String IntToBin(byte b, byte size)
    {
      // The result is padded to size, most significant bit first. Example: 5 with size 7 gives
      // "0000101".
      return Convert.ToString(b, 2).PadLeft(size, '0');
    }

    public static byte BinToInt(string s)
    {
      return Convert.ToByte(s, 2);
    }
  }
}
