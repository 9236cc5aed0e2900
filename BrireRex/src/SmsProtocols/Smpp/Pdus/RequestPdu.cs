/*
 * Base for request PDUs, each of which must build its own response.
 */
namespace BrireRex.SmsProtocols.Smpp.Pdus
{
    public abstract class RequestPdu : SmppPdu
    {

        public RequestPdu(PduHeader header):base(header)
        {
        }

        public abstract ResponsePdu CreateResponse();
    }
}
