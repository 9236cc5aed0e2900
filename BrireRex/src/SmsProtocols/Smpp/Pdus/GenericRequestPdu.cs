/*
 * Base for header-only requests: any received body is ignored and GetBytes emits just the 16-byte
 * header, so CommandLength has to stay at its 16-byte default.
 */
using BrireRex.Log;
namespace BrireRex.SmsProtocols.Smpp.Pdus
{
    internal abstract class GenericRequestPdu : RequestPdu
    {
        public GenericRequestPdu(PduHeader header) : base(header)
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
