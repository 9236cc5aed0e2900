/*
 * Bind-as-transmitter request. The header constructor is used for decoding, and the parameterless
 * one draws a new sequence number. CreateResponse answers with a BindTransmitterResp that echoes
 * that number so request and reply match.
 */
using BrireRex.Log;

namespace BrireRex.SmsProtocols.Smpp.Pdus
{
    /// <summary>
    /// Used for binding as a transmitter
    /// </summary>
    internal class BindTransmitter : BindRequest
    {
        public BindTransmitter(PduHeader header) : base(header)
        {
        }

        public BindTransmitter() : base(new PduHeader(CommandType.BindTransmitter))
        {
        }

        public override ResponsePdu CreateResponse()
        {
            return new BindTransmitterResp(new PduHeader(CommandType.BindTransmitterResp, this.PduHeader.SequenceNumber));
        }

        public override string ToString()
        {
            return "BindTransmitter";
        }
    }
}
