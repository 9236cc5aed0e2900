/*
 * Base type shared by every response PDU; it adds no members.
 */
namespace BrireRex.SmsProtocols.Smpp.Pdus
{
    public abstract class ResponsePdu : SmppPdu
    {
        public ResponsePdu(PduHeader header) : base(header)
        {
        }
    }
}
