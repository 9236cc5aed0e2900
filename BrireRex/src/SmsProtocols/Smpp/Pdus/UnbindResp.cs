using BrireRex.Log;

namespace BrireRex.SmsProtocols.Smpp.Pdus
{
    /// <summary>
    /// Response to an unbinding request from the Smsc smpp server/EMI server
    /// </summary>
    internal class UnbindResp : GenericResponsePdu
    {
        /// <summary>
        /// Header-only reply to unbind.
        /// </summary>
        public UnbindResp(PduHeader header)
            : base(header)
        {
        }
    }
}
