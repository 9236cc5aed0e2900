/*
 * Response to a receiver bind; it gets all system id decoding and encoding from BindResponse and
 * only names itself in logs.
 */
using BrireRex.Log;

namespace BrireRex.SmsProtocols.Smpp.Pdus
{
    /// <summary>
    /// Bind as receiver's response
    /// </summary>
    internal class BindReceiverResp : BindResponse
    {
        public BindReceiverResp(PduHeader header) : base(header)
        {
        }

        public override string ToString()
        {
            return "BindReceiverResp";
        }
    }
}
