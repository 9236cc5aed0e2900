using System;

namespace BrireRex.Utils
{
    /// <summary>
    /// Network (big-endian) byte order reads and writes used by the SMPP PDU codec.
    /// </summary>
    public static class Bigendian
    {
        public static byte Getbyte(byte[] data, ref int index)
        {
            return data[index++];
        }

        public static ushort BigendianToUInt16(byte[] data, int index)
        {
            return (ushort)((data[index] << 8) | data[index + 1]);
        }

        public static ushort BigendianToUInt16(byte[] data, ref int index)
        {
            var value = BigendianToUInt16(data, index);
            index += 2;
            return value;
        }

        public static uint BigendianToUInt32(byte[] data, int index)
        {
            return ((uint)data[index] << 24) | ((uint)data[index + 1] << 16) | ((uint)data[index + 2] << 8) | data[index + 3];
        }

        public static uint BigendianToUInt32(byte[] data, ref int index)
        {
            var value = BigendianToUInt32(data, index);
            index += 4;
            return value;
        }

        public static byte[] GetBigendianBytes(uint value)
        {
            return new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
        }

        public static byte[] GetBigendianBytes(ushort value)
        {
            return new[] { (byte)(value >> 8), (byte)value };
        }
    }
}
