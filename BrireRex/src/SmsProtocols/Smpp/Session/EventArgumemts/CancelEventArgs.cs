/*
 * Event data for a cancel request: service type, message id, and source and destination addresses
 * as strings, all fixed at construction.
 */
using System;

namespace BrireRex.SmsProtocols.Smpp.Session.EventArgumemts
{
    class CancelEventArgs:EventArgs
    {
        public string ServiceType { get; private set; }
        public string MessageId { get;private set;}

        public string SourceAddress { get;private set;}

        public string DstAddress { get;private set;}

        public CancelEventArgs(string serviceType, string messageId, string sourceAddress, string dstAddress)
        {
            
            ServiceType = serviceType;
            MessageId = messageId;
            SourceAddress = sourceAddress;
            DstAddress = dstAddress;
        }
    }
}
