/*
 * Transaction for a submit response: Start only marks it Processing and starts the inherited
 * timeout timer, without sending anything itself.
 */
using BrireRex.SmsProtocols.Smpp.Network;
using BrireRex.SmsProtocols.Smpp.Pdus;

namespace BrireRex.SmsProtocols.Smpp.Session.ServerSession
{
    class SubmitSmResponseTransaction : SmppTransaction
    {
        public SubmitSmResponseTransaction(ITransport transporter, RequestPdu request, int timeoutPeriod)
            : base(transporter, request, timeoutPeriod)
        {
        }

        public override void Start()
        {
            this.State = TransactionState.Processing;
            this.timerTimeout.Start();
        }
    }
}
