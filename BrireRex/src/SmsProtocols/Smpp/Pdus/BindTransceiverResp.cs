/*
 * Response to a transceiver bind; it gets its system id handling from BindResponse and only sets
 * its log name.
 */
using BrireRex.Log;

namespace BrireRex.SmsProtocols.Smpp.Pdus
{
    /// <summary>
    /// Response to bind as transceiver
    /// </summary>
    internal class BindTransceiverResp : BindResponse
    {
        public BindTransceiverResp(PduHeader header) : base(header)
        {
        }

        public override string ToString()
        {
            return "BindTransceiverResp";
        }
    }
}
