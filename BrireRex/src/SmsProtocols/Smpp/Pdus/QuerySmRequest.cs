/*
 * Reads and writes the body of a query_sm request. DecodeBody fills the two fields from the body
 * bytes, and GetBytes writes them back in the same order behind the header, whose length it
 * updates first. CreateResponse builds the matching reply.
 */
using System;
using System.Linq;
using System.Text;
using BrireRex.Utils;
using System.IO;

namespace BrireRex.SmsProtocols.Smpp.Pdus
{
    /// <summary>
    /// query_sm request: a message id, then the source address, in that order.
    /// </summary>
    class QuerySmRequest : RequestPdu
    {
        #region properties
        public string MessageId { get; private set; }

        public GeneralAddress SourceAddress { get; set; }
        #endregion

        public QuerySmRequest(PduHeader header)
            : base(header)
        { }

       protected override void DecodeBody(byte[] bodydata)
        {
            // Each read advances nextIndex past its field, so the address decode starts right
            // after the message id's zero terminator.
            int nextIndex = 0;
            MessageId = SmppPduHelper.GetCOctetString(bodydata, ref nextIndex);
            SourceAddress = GeneralAddress.Decode(bodydata, ref nextIndex);
        }

        public override byte[] GetBytes()
        {
            byte[] temp;
            var ms = new MemoryStream();
            temp = SmppPduHelper.GetBytesFromCString(MessageId);
            ms.Write(temp, 0, temp.Length);
            temp = SourceAddress.GetBytes();
            ms.Write(temp, 0, temp.Length);

            // CommandLength must hold only the header length before this call, because the body
            // length is added to it.
            PduHeader.CommandLength += (uint)ms.Length;
            temp = PduHeader.GetBytes();
            // The result is sized by the updated CommandLength: header bytes first, then the body
            // copied directly after them.
            var ret = new byte[PduHeader.CommandLength];

            Array.Copy(temp, ret, temp.Length);
            Array.Copy(ms.ToArray(), 0, ret, temp.Length, ms.Length);

            return ret;
        }

       /// <summary>
       /// The reply reuses this request's sequence number so the peer can match the two.
       /// </summary>
       public override ResponsePdu CreateResponse()
       {
           return new QuerySmResp(new PduHeader(CommandType.QuerySmResp, PduHeader.SequenceNumber));
       }

        public override string ToString()
        {
            return "QuerySmRequest";
        }
    }
}
