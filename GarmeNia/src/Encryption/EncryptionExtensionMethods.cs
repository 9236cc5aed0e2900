using System;
using System.IO;

namespace GarmeNia.Encryption
{
	public static class EncryptionExtensionMethods
	{
		/// <summary>
		/// Extension method to read a 32bit value using BinaryReader
		/// </summary>
		/// <param name="reader">BinaryReader object used for reading</param>
		/// <returns></returns>
		public static int bigEndian32(this BinaryReader reader)
		{
			var bytes = reader.ReadBytes(4);
			// BitConverter uses host byte order, so reversing turns big-endian input into
			// little-endian. For example, bytes 00 00 01 00 give 256.
			Array.Reverse(bytes);
			return BitConverter.ToInt32(bytes, 0);
		}

		/// <summary>
		/// Skips leading zero bytes, decreasing the size for each one skipped
		/// </summary>
		/// <param name="reader">BinaryReader object used for reading</param>
		/// <param name="size"></param>
		public static void ignoreNulls(this BinaryReader reader, ref int size)
		{
			// The stream must hold a non-zero byte, or ReadByte throws EndOfStreamException.
			while (reader.ReadByte() == 0)
			{
				size--;
			}
			// Steps back over the first non-zero byte just consumed; this needs a seekable stream.
			reader.BaseStream.Seek(-1, SeekOrigin.Current);
		}
	}
}
