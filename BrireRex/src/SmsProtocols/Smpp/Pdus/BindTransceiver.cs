/*
 * Bind-as-transceiver request. The header constructor is used for decoding, and the parameterless
 * one draws a new sequence number. CreateResponse answers with a BindTransceiverResp that echoes
 * that number so request and reply match.
 */
using BrireRex.Log;

namespace BrireRex.SmsProtocols.Smpp.Pdus
{
    /// <summary>
    /// Used for binding as a transceiver
    /// </summary>
    internal class BindTransceiver : BindRequest
    {
        public BindTransceiver(PduHeader header) : base(header)
        {
        }

        public BindTransceiver() : base(new PduHeader(CommandType.BindTransceiver))
        {
        }

        public override ResponsePdu CreateResponse()
        {
            return new BindTransceiverResp(new PduHeader(CommandType.BindTransceiverResp, this.PduHeader.SequenceNumber));
        }

        public override string ToString()
        {
            return "BindTransceiver";
        }
    }
}
