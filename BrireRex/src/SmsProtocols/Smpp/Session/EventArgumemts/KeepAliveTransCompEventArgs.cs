/*
 * Event data for a finished keep-alive transaction, exposing the status code of its response.
 */
using System;
using BrireRex.SmsProtocols.Smpp.Pdus;
using BrireRex.SmsProtocols.Smpp.Session.ClientSession;

namespace BrireRex.SmsProtocols.Smpp.Session.EventArgumemts
{
    internal class KeepAliveTransCompEventArgs : EventArgs
    {
        public SmppTransaction Transaction { get; set; }

        public SmppErrorCode ErrorCode
        {
            get
            {
                // Transaction must be non-null; without a response the code reports
                // ESME_RUNKNOWNERR.
                if (this.Transaction.Response != null)
                {
                    return this.Transaction.Response.PduHeader.CommandStatus;
                }
                return SmppErrorCode.ESME_RUNKNOWNERR;
            }
        }

        public KeepAliveTransCompEventArgs(SmppTransaction transaction)
        {
            this.Transaction = transaction;
        }
    }
}
