/*
 * Event data for a message query: transaction id, message id and source address, all fixed at
 * construction.
 */
using System;

namespace BrireRex.SmsProtocols.Smpp.Session.EventArgumemts
{
    class QueryInfoEventArgs:EventArgs
    {
        public uint TransactionId { get; private set; }
        public string MessageId { get; private set; }
        public string SourceAddress { get; private set; }

        public QueryInfoEventArgs(uint transactionId, string msgId,string srcAddress)
            :base()
        {
            TransactionId = transactionId;
            MessageId = msgId;
            SourceAddress = srcAddress;
        }
    }
}
