/*
 * Fixed 16-byte SMPP header with four big-endian 32-bit fields: command length, command id,
 * command status and sequence number. New requests take their sequence number from a process-wide
 * counter, and responses reuse the request's number. PDU encoders add their body length to
 * CommandLength before calling GetBytes.
 */
using System;
using BrireRex.Log;
using BrireRex.Utils;

namespace BrireRex.SmsProtocols.Smpp.Pdus
{
    public class PduHeader
    {
        #region Private fields

        private static object locker = new object();
        /// <summary>
        /// Shared by every header in the process and guarded by locker; it starts at 1.
        /// </summary>
        private static uint seqNumCounter = 1;

        #endregion

        #region Public properties

        public uint CommandLength { get; set; }

        public CommandType CommandId { get; set; }

        public SmppErrorCode CommandStatus { get; set; }

        public uint SequenceNumber { get; set; }

        #endregion

        #region Constructors

        internal PduHeader()
        {
            // 16 is the size of the header itself; bodies add to it when they are encoded.
            this.CommandLength = 16;
        }

        public PduHeader(CommandType cmdType) : this()
        {
            this.CommandId = cmdType;
            this.CommandStatus = SmppErrorCode.ESME_ROK;
            this.SequenceNumber = GetNextSequenceNumber();
        }

        /// <summary>
        /// Used for responses, which must echo the request's sequence number.
        /// </summary>
        public PduHeader(CommandType cmdType, uint seqNum) : this()
        {
            this.CommandId = cmdType;
            this.CommandStatus = SmppErrorCode.ESME_ROK;
            this.SequenceNumber = seqNum;
        }

        #endregion

        #region Public methods

        public static PduHeader Decode(byte[] buffer)
        {
            // Only the first 16 bytes are read, and the id and status are cast without checking
            // that they name defined enum members.
            if (buffer.Length < 16)
            {
                throw new ArgumentException("Smpp pdu headers required 16 bytes.");
            }

            return new PduHeader
                {
                    CommandLength = Bigendian.BigendianToUInt32(buffer, 0),
                    CommandId = (CommandType)Bigendian.BigendianToUInt32(buffer, 4),
                    CommandStatus = (SmppErrorCode)Bigendian.BigendianToUInt32(buffer, 8),
                    SequenceNumber = Bigendian.BigendianToUInt32(buffer, 12)
                };
        }


        public byte[] GetBytes()
        {
            var headerdata = new byte[16];
            var commandLength = CommandLength;
            // Copies the four length bytes to offset 0; the other fields follow at offsets 4, 8
            // and 12.
            Array.Copy(Bigendian.GetBigendianBytes(commandLength), headerdata, 4);

            Array.Copy(Bigendian.GetBigendianBytes((uint)CommandId), 0, headerdata, 4, 4);
            Array.Copy(Bigendian.GetBigendianBytes((uint)CommandStatus), 0, headerdata, 8, 4);
            Array.Copy(Bigendian.GetBigendianBytes(SequenceNumber), 0, headerdata, 12, 4);
            return headerdata;
        }

        public override string ToString()
        {
            return string.Format("CommandLength: {0}, CommandId: {1}, Command status: {2}, SequenceNumber: {3}",
                                 CommandLength,
                                 CommandId,
                                 CommandStatus,
                                 SequenceNumber);
        }

        public static uint GetNextSequenceNumber()
        {
            uint currentNumber;
            lock (locker)
            {
                currentNumber = seqNumCounter;
                // Wraps from uint.MaxValue back to 1, so 0 is never handed out. A call made while
                // the counter is uint.MaxValue returns uint.MaxValue, and the next call returns 1.
                if (seqNumCounter == uint.MaxValue)
                {
                    seqNumCounter = 1;
                }
                else
                {
                    seqNumCounter++;
                }
            }

            return currentNumber;
        }

        #endregion
    }
}
