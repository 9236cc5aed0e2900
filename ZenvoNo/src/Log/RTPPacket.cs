/*
 * Holds the fields of an RTP fixed header and marks the packet as an error when a field breaks the
 * RTP rules. Decode reads only the first 32-bit word; the payload is attached separately through
 * SetPayload.
 */
using System;

namespace ZenvoNo.Log
{
    public class RTPPacket
    {
        public static int FixedHeaderLength = 12;

        public static int MaxPayloadBufferSize = 128000;

        private uint V = 2;

        private uint M;

        private uint PT;
        private uint P;
        private uint X;

        /// <summary>
        /// Set by the Version, Padding, Marker and PayloadType setters on a bad value and never
        /// cleared by them, so one bad field marks the whole packet.
        /// </summary>
        public bool ErrorPacket;

        public uint Version
        {
            get { return V; }
            set
            {
                // Only version 2 is valid; a first byte of 0x40 decodes to version 1 and marks an
                // error.
                if (value != 2)
                    ErrorPacket = true;
                V = value;
            }
        }

        public uint Padding
        {
            get { return P; }
            set
            {
                // A set padding bit counts as an error.
                if (value != 0)
                    ErrorPacket = true;
                P = value;
            }
        }

        public uint Extension
        {
            get { return X; }
            set
            {
                X = value;
            }
        }

        public uint CSRCCount { get; set; }
        
        public uint Marker
        {
            get { return M; }
            set
            {
                if (value != 0 && value != 1)
                    ErrorPacket = true;
                M = value;
            }
        }

        public int PayloadType
        {
            get { return (int)PT; }
            set
            {
                if (0 > value || value > 127)
                    ErrorPacket = true;
                PT = (uint)value;
            }
        }

        public ushort SequenceNumber { get; set; }
        public uint Timestamp { get; set; }
        public uint SSRCIdentifier { get; set; }
        
        public byte[] Payload { get; private set; }
        public uint PayloadLength { get; private set; }

        public static RTPPacket Decode(byte[] bytes)
        {
            var newPacket = new RTPPacket();

            try
            {
                newPacket.ErrorPacket = false;

                // A null array or one shorter than four bytes throws inside the try and yields a
                // packet with ErrorPacket set.
                uint v = RTPPacket.BigendianToUInt32(bytes, 0);

                // For the word 0x80081234: version 2, padding 0, extension 0, CSRC count 0, marker
                // 0, payload type 8.
                newPacket.Version = ((v >> 30) & 3);
                newPacket.Padding = ((v >> 29) & 1);
                newPacket.Extension = ((v >> 28) & 1);
                newPacket.CSRCCount = ((v >> 24) & 0xF);
                newPacket.Marker = ((v >> 23) & 1);
                newPacket.PayloadType = (int)((v >> 16) & 0x7F);
            }
            catch (Exception e)
            {
                newPacket.ErrorPacket = true;
            }

            return newPacket;
        }

        public void SetPayload(byte[] bytes, int length)
        {
            this.PayloadLength = (uint)length;
            this.Payload = bytes;
        }

        /// <summary>
        /// Reads four bytes most significant first: 0x80, 0x08, 0x12, 0x34 gives 0x80081234.
        /// </summary>
        static uint BigendianToUInt32(byte[] bytes, int startIndex)
        {
            uint result = 0;
            result |= bytes[startIndex];
            result <<= 8;
            result |= bytes[startIndex + 1];
            result <<= 8;
            result |= bytes[startIndex + 2];
            result <<= 8;
            result |= bytes[startIndex + 3];
            return result;
        }
    }
}
