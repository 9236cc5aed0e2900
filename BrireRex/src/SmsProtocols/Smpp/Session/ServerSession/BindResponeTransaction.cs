/*
 * Server-side transaction for answering a bind: it does not send its own request and only waits
 * for a response to be sent through SendServerResponse.
 */
using BrireRex.SmsProtocols.Smpp.Network;
using BrireRex.SmsProtocols.Smpp.Pdus;

namespace BrireRex.SmsProtocols.Smpp.Session.ServerSession
{
    class BindResponeTransaction : SmppTransaction
    {

        public BindResponeTransaction(ITransport transporter, RequestPdu request, int timeoutPeriod)
            :base(transporter, request, timeoutPeriod)
        {
        }

        /// <summary>
        /// Replaces the base Start, which would send Request; here the state becomes Processing so
        /// that SendServerResponse will act, and the timeout starts.
        /// </summary>
        public override void Start()
        {
            State = TransactionState.Processing;
            timerTimeout.Start();
        }
    }
}
