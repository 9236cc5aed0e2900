/*
 * Represents an SMPP cancel_sm request. DecodeBody reads its four body fields in wire order,
 * GetBytes writes them back in the same order behind the header, and CreateResponse builds the
 * matching empty response.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;

namespace BrireRex.SmsProtocols.Smpp.Pdus
{
    internal class CancelSmRequest : RequestPdu
    {
        public CancelSmRequest(PduHeader header)
            : base(header)
        {
            // Both strings start empty rather than null; the two address properties are left
            // unset.
            this.MessageId = "";
            this.ServiceType = "";
        }

        public string ServiceType
        {
            get;
            set;
        }

        public string MessageId
        {
            get;
            set;
        }

        public GeneralAddress SourceAddress
        {
            get;
            set;
        }

        public GeneralAddress DstAddress
        {
            get;
            set;
        }

        protected override void DecodeBody(byte[] bodydata)
        {
            // offset is advanced by each reader in turn, so the order must match GetBytes: service
            // type, message id, source address, destination address.
            int offset = 0;
            this.ServiceType = SmppPduHelper.GetCOctetString(bodydata, ref offset);
            this.MessageId = SmppPduHelper.GetCOctetString(bodydata, ref offset);
            this.SourceAddress = GeneralAddress.Decode(bodydata, ref offset);
            this.DstAddress = GeneralAddress.Decode(bodydata, ref offset);
        }

        public override byte[] GetBytes()
        {
            byte[] stringdata = null;
            MemoryStream messageBodyStream = new MemoryStream();
            stringdata = SmppPduHelper.GetBytesFromCString(this.ServiceType);
            messageBodyStream.Write(stringdata, 0, stringdata.Length);
            stringdata = SmppPduHelper.GetBytesFromCString(this.MessageId);
            messageBodyStream.Write(stringdata, 0, stringdata.Length);
            stringdata = this.SourceAddress.GetBytes();
            messageBodyStream.Write(stringdata, 0, stringdata.Length);
            stringdata = this.DstAddress.GetBytes();
            messageBodyStream.Write(stringdata, 0, stringdata.Length);
            // The header's current command length grows by the body size before the header is
            // serialized; for example, a length of 16 plus a 20-byte body gives 36, with header
            // bytes 0 to 15 and body bytes 16 to 35.
            this.PduHeader.CommandLength += (uint)messageBodyStream.Length;
            stringdata = this.PduHeader.GetBytes();
            byte[] returnbuffer = new byte[this.PduHeader.CommandLength];
            Array.Copy(stringdata, returnbuffer, stringdata.Length);
            Array.Copy(messageBodyStream.ToArray(), 0, returnbuffer, stringdata.Length, messageBodyStream.Length);
            return returnbuffer;
        }

        public override ResponsePdu CreateResponse()
        {
            // The response reuses the request's sequence number so that the two can be paired.
            CancelSmResp resp = new CancelSmResp(new PduHeader(CommandType.CancelSmResp, this.PduHeader.SequenceNumber));
//no mandatory parameters, no optional parameters
            return resp;
        }

        public override string ToString()
        {
            return "CancelSmRequest";
        }

    }
}
