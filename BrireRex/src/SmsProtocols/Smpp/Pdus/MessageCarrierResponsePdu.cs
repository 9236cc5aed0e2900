/*
 * Response PDU whose body is only a NUL-terminated message id; DecodeBody reads it and GetBytes
 * appends it to the header.
 */
using System;
using System.Text;

namespace BrireRex.SmsProtocols.Smpp.Pdus
{
    abstract class MessageCarrierResponsePdu : ResponsePdu
    {
        public string MessageId { get; set; }

        protected MessageCarrierResponsePdu(PduHeader header)
            : base(header)
        {
            MessageId = "";
        }

    
        protected override void DecodeBody(byte[] bodydata)
        {
            int nextIndex = 0;
            MessageId = SmppPduHelper.GetCOctetString(bodydata, ref nextIndex);
        }

        public override byte[] GetBytes()
        {
            byte[] msgIdBytes = SmppPduHelper.GetBytesFromCString(MessageId);
            // CommandLength must hold only the header size before the call, because the id length
            // is added to it.
            PduHeader.CommandLength += (uint)msgIdBytes.Length;
            byte[] hbytes = PduHeader.GetBytes();
            byte[] result = new byte[PduHeader.CommandLength];
            // The header is copied as a fixed 16 bytes, so PduHeader.GetBytes must return at least
            // 16 bytes.
            Array.Copy(hbytes, result, 16);
            Array.Copy(msgIdBytes, 0, result, 16, msgIdBytes.Length);
            return result;
        }
    }
}
