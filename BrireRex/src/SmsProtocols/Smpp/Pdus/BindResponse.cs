/*
 * Shared bind response body: one null-terminated system id, decoded from and encoded after the
 * 16-byte header.
 */
using System;
namespace BrireRex.SmsProtocols.Smpp.Pdus
{
    /// <summary>
    /// Base response class
    /// </summary>
    internal class BindResponse : ResponsePdu
    {
        public string SystemId { get; set; }

        public BindResponse(PduHeader header)
            : base(header)
        {
            SystemId = "";
        }

        //// Do nothing on error
        protected override void DecodeBody(byte[] bodydata)
        {
            // A null body leaves SystemId at its empty default instead of throwing.
            if (bodydata != null)
            {
                var nextIndex = 0;
                SystemId = SmppPduHelper.GetCOctetString(bodydata, ref nextIndex);
            }
        }

        public override byte[] GetBytes()
        {
            var systemIdData = SmppPduHelper.GetBytesFromCString(SystemId);
            // CommandLength grows by the encoded id including its terminator. For example,
            // SystemId "SMSC" gives 5 bytes and a length of 16 + 5 = 21, while an empty id gives
            // 17.
            PduHeader.CommandLength += (uint)systemIdData.Length;
            var headerBytes = PduHeader.GetBytes();
            var pdubytes = new byte[PduHeader.CommandLength];

            Array.Copy(headerBytes, pdubytes, 16);
            Array.Copy(systemIdData, 0, pdubytes, 16, systemIdData.Length);
            return pdubytes;

        }
    }
}
