/*
 * Holds a query_sm response: message id, final date, message state and error code. DecodeBody and
 * GetBytes handle these in the same order, the two strings NUL-terminated and the last two as
 * single bytes; no optional parameters are read or written.
 */
using System;
using System.Linq;
using System.Text;
using BrireRex.Utils;
    using System.IO;

namespace BrireRex.SmsProtocols.Smpp.Pdus
{
    class QuerySmResp : ResponsePdu
    {
        #region properties
        public string MessageId { get; set; }

        public string FinalDate { get; set;}

        public byte MessageState { get; set; }

        public byte ErrorCode { get; set; }
        #endregion

        public QuerySmResp(PduHeader header)
            : base(header)
        {
            MessageId = "";
          
            FinalDate ="";
        }

       protected override void DecodeBody(byte[] bodydata)
        {
            int nextIndex = 0;
            MessageId = SmppPduHelper.GetCOctetString(bodydata, ref nextIndex);
          FinalDate = SmppPduHelper.GetCOctetString(bodydata, ref nextIndex);
          // Both trailing fields are one byte each, read after both strings have been consumed.
          MessageState = Bigendian.Getbyte(bodydata, ref nextIndex);
          ErrorCode = Bigendian.Getbyte(bodydata, ref nextIndex);
        }

        public override byte[] GetBytes()
        {
            byte[] temp;
            var ms = new MemoryStream();

            temp = SmppPduHelper.GetBytesFromCString(MessageId);
            ms.Write(temp, 0, temp.Length);
            temp = SmppPduHelper.GetBytesFromCString(FinalDate);
            ms.Write(temp, 0, temp.Length);
            ms.WriteByte(MessageState);
            ms.WriteByte(ErrorCode);
            // CommandLength must hold only the header size before the call, because the body
            // length is added to it.
            PduHeader.CommandLength += (uint)ms.Length;
            temp = PduHeader.GetBytes();
            var ret = new byte[PduHeader.CommandLength];

            Array.Copy(temp, ret, temp.Length);
            Array.Copy(ms.ToArray(), 0, ret, temp.Length, ms.Length);

            return ret;
        }
        public override string ToString()
        {
            // Returns only the type name, not the field values.
            return "QuerySmResp";

        }
    }
}
