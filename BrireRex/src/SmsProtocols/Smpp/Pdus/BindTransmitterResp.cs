/*
 * Response to a transmitter bind; its system id body comes from BindResponse, and only the log
 * name is set here.
 */
using BrireRex.Log;

namespace BrireRex.SmsProtocols.Smpp.Pdus
{
    internal class BindTransmitterResp : BindResponse
    {
        public BindTransmitterResp(PduHeader headerdata)
            : base(headerdata)
        {
        }

        public override string ToString()
        {
            return "BindTransmitterResp";
        }
    }
}
