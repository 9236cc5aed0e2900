/*
 * A response PDU with no body fields: body bytes are ignored on decode and only the header is
 * written.
 */
using System.Text;

namespace BrireRex.SmsProtocols.Smpp.Pdus
{
    internal class GenericResponsePdu : ResponsePdu
    {
        public GenericResponsePdu(PduHeader header) : base(header)
        {

        }

        protected override void DecodeBody(byte[] bodydata)
        { }

        public override byte[] GetBytes()
        {
            return this.PduHeader.GetBytes();
        }
    }
}
