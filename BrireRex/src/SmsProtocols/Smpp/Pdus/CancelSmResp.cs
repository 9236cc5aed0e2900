/*
 * The cancel_sm response, which has no body: decoding ignores the body bytes and serializing
 * writes only the header.
 */
using System.Text;

namespace BrireRex.SmsProtocols.Smpp.Pdus
{
    internal class CancelSmResp : GenericResponsePdu
    {
        public CancelSmResp(PduHeader header)
            : base(header)
        {
        }

        protected override void DecodeBody(byte[] bodydata)
        {
        }

        public override byte[] GetBytes()
        {
            return this.PduHeader.GetBytes();
        }
    }
}
