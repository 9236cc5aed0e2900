/*
 * Header-only unbind request. The parameterless constructor draws a new sequence number, and
 * CreateResponse returns an UnbindResp that echoes it so the peer can match the reply.
 */
using BrireRex.Log;

namespace BrireRex.SmsProtocols.Smpp.Pdus
{
    /// <summary>
    /// Use to unbind from the SMSC/EMI-UCP/SMPP server
    /// </summary>
    internal class Unbind : GenericRequestPdu
    {
        public Unbind(PduHeader header) : base(header)
        {
        }

        public Unbind() : base(new PduHeader(CommandType.UnBind))
        {
        }

        public override ResponsePdu CreateResponse()
        {
            return new UnbindResp(new PduHeader(CommandType.UnBindResp, this.PduHeader.SequenceNumber));
        }

        public override string ToString()
        {
            return "Unbind";
        }
    }
}
