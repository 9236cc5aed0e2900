/*
 * Event data for a finished bind, carrying the BindTransaction and its BindResult. The error code,
 * system id, bind type and error text are all worked out from the transaction on each read.
 */
using System;
using GarmeNia;
using BrireRex.Log;
using BrireRex.SmsProtocols.Smpp.Pdus;
using BrireRex.SmsProtocols.Smpp.Session.ClientSession;

namespace BrireRex.SmsProtocols.Smpp.Session.EventArgumemts
{
    internal class BindCompletedEventArgs : EventArgs
    {
        public SmppErrorCode ErrorCode
        {
            get
            {
                // A missing response reports ESME_RUNKNOWNERR rather than throwing.
                if (this.Transaction.Response != null)
                {
                    return this.Transaction.Response.PduHeader.CommandStatus;
                }
                return SmppErrorCode.ESME_RUNKNOWNERR;
            }
        }

        public string SystemId
        {
            get
            {
                // Empty when there is no response or the response is not a BindResponse.
                var response = this.Transaction.Response as BindResponse;
                if (response != null)
                {
                    return response.SystemId;
                }
                return "";
            }
        }

        public BindType BindType
        {
            get
            {
                return this.Transaction.GetBindType();
            }
        }

        public BindTransaction Transaction { get; private set; }

        public BindResult BindResult { get; set; }

        public BindCompletedEventArgs(BindResult bindResult, BindTransaction transaction)
        {
            this.Transaction = transaction;
            this.BindResult = bindResult;
        }

        public string GetErrorMsg()
        {
          // Timeout and termination map to fixed log messages, and only a completed transaction
          // looks at the status code. That code may itself be ESME_RUNKNOWNERR if no response was
          // stored. Any other state returns the state name followed by a fixed text.
          switch (this.Transaction.State)
            {
                case TransactionState.Timedout:
                    return ILogEx.GetLogMessage(LogCodes.InfoDriverLoginTimeOut);
                case TransactionState.Completed:
                    return SmppHelper.GetErrorMessage(this.ErrorCode);
                case TransactionState.Terminated:
                    return ILogEx.GetLogMessage(LogCodes.InfoDriverLoginTerminated);
                default:
                    return this.Transaction.State + "not handled at bind";
            }
        }
    }
}
