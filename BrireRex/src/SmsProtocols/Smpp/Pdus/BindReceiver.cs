/*
 * Bind-as-receiver request. The header constructor is used for decoding, and the parameterless one
 * stamps a fresh sequence number. The reply is a BindReceiverResp that carries the request's
 * sequence number so the two can be paired.
 */
using BrireRex.Log;

namespace BrireRex.SmsProtocols.Smpp.Pdus
{
    /// <summary>
    /// Used for binding as a receiver
    /// </summary>
    internal class BindReceiver : BindRequest
    {
        public BindReceiver(PduHeader header) : base(header)
        {
        }

        public BindReceiver() : base(new PduHeader(CommandType.BindReceiver))
        {
        }

        public override ResponsePdu CreateResponse()
        {
            return new BindReceiverResp(new PduHeader(CommandType.BindReceiverResp, this.PduHeader.SequenceNumber));
        }

        public override string ToString()
        {
            return "BindReceiver";
        }
    }
}
