/*
 * Helpers for reading key bytes: a big-endian 32-bit integer, and skipping a field's leading zero
 * bytes while shrinking its expected length.
 */
using System;
using System.IO;

namespace PeltaRen.Model.Encryption
{
    public static class EncryptionExtensionMethods
    {
        public static Int32 bigEndian32(this BinaryReader reader)
        {
            var data = reader.ReadBytes(4);
            Array.Reverse(data);
            return BitConverter.ToInt32(data, 0);
        }

        public static void ignoreNulls(this BinaryReader reader, ref int size)
        {
            while (reader.ReadByte() == 0x00) size = size - 1; // ignore nulls
            // Steps back over the first nonzero byte the loop consumed, so the next read starts at
            // it; this needs a seekable stream.
            reader.BaseStream.Seek(-1, SeekOrigin.Current); // one byte behind.
        }
    }
}
