/*
 * String helpers for SMS data kept as hexadecimal text, and for byte-per-character and UTF-16
 * big-endian (UCS-2) text. Hex helpers turn digit pairs into chars, bytes or ints, and encode the
 * other way with uppercase digits. Offset helpers cut two-character byte fields from hex strings;
 * some count the offset in bytes and some in characters. The UCS-2 helpers convert between .NET
 * strings and big-endian code units, either as raw byte-per-char strings or as hex text.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace BrireRex.Utils
{
  public static class StringHelper
  {
    /// <summary>
    /// An empty string returns true, because no character fails the test.
    /// </summary>
    public static bool IsHexString(this string testString)
    {
      for (int i = 0; i < testString.Length; i++)
      {
        if (!IsHexChar(testString[i]))
        {
          return false;
        }
      }
      return true;
    }

    public static bool IsHexChar(char c)
    {
      // Only uppercase digits pass, so "3f" is not accepted while "3F" is.
      return (c >= '0' && c <= '9') || (c >= 'A' && c <= 'F');
    }

    public static string FromHexString(string s)
    {
      // The input is uppercased because FromHexChar handles only uppercase letters. It reads
      // digits in pairs, so it expects an even length. Example: "4142" gives chars 0x41 and 0x42.
      s = s.ToUpper(CultureInfo.InvariantCulture);
      int i = 0;
      int length = s.Length;
      StringBuilder str = new StringBuilder("");
      for (; i < length; i += 2)
      {
        str.Append((char)(FromHexChar(s[i]) * 16 + FromHexChar(s[i + 1])));
      }
      return str.ToString();
    }

    public static int FromHexChar(char i)
    {
      // There is no validation. Example: 'F' gives 70 - 65 + 10 = 15 and '7' gives 7.
      if (i >= 'A')
      {
        return i - 'A' + 10;
      }
      return i - '0';
    }

    public static byte[] GetBytesFromHexStringFast(this string hexString)
    {
      // Get a hex string and get the value in byte[] 
      int len = hexString.Length;
      byte[] ret = new byte[len / 2];
      for (int i = 0; i < len; i += 2)
      {
        // Convert.ToByte with base 16 also accepts lowercase. Example: "0A1B" gives {0x0A, 0x1B}.
        ret[i / 2] = Convert.ToByte(hexString.Substring(i, 2), 16);
      }
      return ret;
    }

    public static int GetIntFromHexString(this string s, ref int index)
    {
      char high = s[index];
      char low = s[index + 1];
      // Here index counts characters and moves past the two digits just read. Example: "3F" at
      // index 0 gives 3*16+15 = 63, and index becomes 2.
      index += 2;
      return FromHexChar(high) * 16 + FromHexChar(low);
    }

    public static int GetIntFromHexByte(this String s)
    {
      if (s.Length != 2)
      {
        // Wrong-length input gives 0, the same value as "00".
        return 0;
      }

      char high = s[0];
      char low = s[1];
      return FromHexChar(high) * 16 + FromHexChar(low);
    }

    public static char ToHexChar(int i)
    {
      if (i >= 10)
      {
        return (char)('A' + i - 10);
      }
      // Values from 0 to 15 map to '0' to '9' and 'A' to 'F'.
      return (char)('0' + i);
    }

    /// <summary>
    /// Convert the characters of a string in to the Hexadecimal string. 
    /// </summary>
    /// <param name="s"></param>
    /// <returns>A string containing Hexadecimal values. </returns>
    public static string ToHexString(this string s)
    {
      StringBuilder builder = new StringBuilder();
      foreach (var c in s)
      {
        // X2 is a minimum width, so a char above 0xFF gives more than two digits; for example
        // 0x100 gives "100".
        builder.Append(string.Format("{0:X2}", (int)c));
      }
      return builder.ToString();
    }

    public static String GetBytesString(string s, int index, int length)
    {
      // Index and length are in bytes, so both are doubled to get character positions in the hex
      // text.
      return s.Substring(index * 2, length * 2);
    }

    public static String GetByteString(string s, int index)
    {
      return s.Substring(index * 2, 2);
    }

    public static string GetByteStringCount(string s, ref int index)
    {
      String res = s.Substring(index * 2, 2);
      // Index counts bytes, so it advances by one byte per read.
      index += 1;
      return res;
    }

    public static string GetBytesStringCount(string s, ref int index, int length)
    {
      // Unlike GetByteStringCount, index here is a character offset and is not doubled, and it
      // advances by length*2 characters.
      String res = s.Substring(index, length * 2);
      index += (length * 2);
      return res;
    }

    public static string Ucs2ToString(string ucs2Text)
    {
      StringBuilder builder = new StringBuilder();
      // Each input char holds one byte, and the bytes are read as big-endian pairs. A trailing odd
      // char is ignored, and code unit 0xFFFF is skipped because no branch takes it.
      for (int i = 0; i < ucs2Text.Length - 1; i += 2)
      {
        int low = ucs2Text[i + 1];
        int high = ucs2Text[i];
        int codeUnit = (high << 8) + low;
        if (codeUnit < 0x80)
        {
          builder.Append((char)low);
        }
        else if (codeUnit >= 0x80 && codeUnit < 0x800)
        {
          byte[] bytes = new byte[2];
          // The code unit is converted by hand into UTF-8 and then decoded. Example: 0x00E9
          // becomes bytes C3 A9, which decode to "é".
          bytes[0] = (byte)(codeUnit >> 6 | 0xC0);
          bytes[1] = (byte)(codeUnit & 0x3F | 0x80);
          builder.Append(Encoding.UTF8.GetString(bytes));
        }
        else if (codeUnit >= 0x800 && codeUnit < 0xFFFF)
        {
          byte[] bytes = new byte[3];
          bytes[0] = (byte)(codeUnit >> 12 | 0xE0);
          bytes[1] = (byte)(codeUnit >> 6 & 0x3F | 0x80);
          bytes[2] = (byte)(codeUnit & 0x3F | 0x80);
          builder.Append(Encoding.UTF8.GetString(bytes));
        }
      }
      return builder.ToString();
    }

    public static string String2Ucs2(string text)
    {
      byte[] bytes = Encoding.Unicode.GetBytes(text);
      StringBuilder builder = new StringBuilder();
      for (int i = 0; i < bytes.Length; i += 2)
      {
        // The bytes of each little-endian UTF-16 unit are swapped, so "A" becomes "\0" followed by
        // "A", one byte per char.
        builder.Append((char)bytes[i + 1]);
        builder.Append((char)bytes[i]);
      }
      return builder.ToString();
    }

    public static string DecodeUcs2HexText(string hexString)
    {
      byte[] bytes = GetBytesFromHexStringFast(hexString);
      return Encoding.BigEndianUnicode.GetString(bytes);
    }

    public static string EncodeUcs2TextToHex(this string text)
    {
      // Example: "A" encodes to bytes 00 41 and so to "0041"; DecodeUcs2HexText reverses this.
      byte[] bytes = Encoding.BigEndianUnicode.GetBytes(text);
      return BytesToHex(bytes);
    }

    public static string BytesToHex(this byte[] bytes)
    {
      char[] c = new char[bytes.Length * 2];
      byte b;
      for (int bx = 0, cx = 0; bx < bytes.Length; ++bx, ++cx)
      {
        // The high nibble is written first, with letters in uppercase. Example: 0x1F gives '1' and
        // then 'F'.
        b = ((byte)(bytes[bx] >> 4));
        c[cx] = (char)(b > 9 ? b - 10 + 'A' : b + '0');

        b = ((byte)(bytes[bx] & 0x0F));
        c[++cx] = (char)(b > 9 ? b - 10 + 'A' : b + '0');
      }
      return new string(c);
    }



  }
}
