/*
 * Server-side transaction for a query_sm request, answered through SendServerResponse with the
 * default timeout behaviour.
 */
using BrireRex.SmsProtocols.Smpp.Network;
using BrireRex.SmsProtocols.Smpp.Pdus;

namespace BrireRex.SmsProtocols.Smpp.Session.ServerSession
{
    class QuerySmResponseTransaction : SmppTransaction
    {
        
        public QuerySmResponseTransaction( ITransport transporter, RequestPdu request, int timeoutPeriod)
            :base(transporter,request,timeoutPeriod)
        { }
    }
}
