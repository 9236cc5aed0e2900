/*
 * Event data for an incoming bind request, pairing the request PDU with its transaction id so a
 * reply can be matched.
 */
namespace BrireRex.SmsProtocols.Smpp.Session.EventArgumemts
{
    using System;
    using BrireRex.SmsProtocols.Smpp.Pdus;

    class BindReqestEventArgs : EventArgs
    {
        #region Properties
        public uint TransactionId { get; private set; }

        public BindRequest BindRequest { get; private set;}
        #endregion
        public BindReqestEventArgs(uint transactionId, BindRequest bindRequest)
        {

            TransactionId = transactionId;
            BindRequest = bindRequest;
        }
    }
}
