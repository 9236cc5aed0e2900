/*
 * Response to a deliver_sm; its body handling comes from MessageCarrierResponsePdu, and only the
 * log name is set here.
 */
using BrireRex.Log;
namespace BrireRex.SmsProtocols.Smpp.Pdus
{
    internal class DeliverSmResp : MessageCarrierResponsePdu
    {
        public DeliverSmResp(PduHeader header) : base(header)
        {
        }

        public override string ToString()
        {
            return "DeliverSmResp";
        }
    }
}
