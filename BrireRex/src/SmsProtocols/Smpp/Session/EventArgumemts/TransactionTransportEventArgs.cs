/*
 * Event data for a message-carrier transaction that has ended. It turns the transaction's state
 * and response into an error check, an error text, the response's message id as a reference, and
 * the envelope id.
 */
using System;
using GarmeNia;
using BrireRex.Log;
using BrireRex.SmsProtocols.Smpp.Pdus;
using BrireRex.SmsProtocols.Smpp.Session.ClientSession;

namespace BrireRex.SmsProtocols.Smpp.Session.EventArgumemts
{
    internal class TransactionTransportEventArgs : EventArgs
    {
        public MessageCarrierTransaction CarrierTransaction { get; private set; }

        public TransactionTransportEventArgs(MessageCarrierTransaction carrierTransaction)
        {
            this.CarrierTransaction = carrierTransaction;
        }

        public TransactionState GetTansactionState()
        {
            return this.CarrierTransaction.State;
        }

        public bool IsTransactionCompleted()
        {
            return this.GetTansactionState() == TransactionState.Completed;
        }

        public bool IsTransactionTimedOut()
        {
            return this.GetTansactionState() == TransactionState.Timedout;
        }

        public bool IsTransactionTerminated()
        {
            return this.GetTansactionState() == TransactionState.Terminated;
        }

        public bool HasError(out string errormsg)
        {
            try
            {
                // Timeout and termination are checked first and reported as errors without reading
                // the response; their text names the request and its sequence number.
                if (this.IsTransactionTimedOut())
                {
                    errormsg = ILogEx.GetLogMessage(LogCodes.DebugSmppEnvelopeHistoryTimedOut, this.CarrierTransaction.Request.ToString(), this.CarrierTransaction.Request.PduHeader.SequenceNumber);
                    return true;
                }
                if (this.IsTransactionTerminated())
                {
                    errormsg = ILogEx.GetLogMessage(LogCodes.InfoSmppEnvelopeHistoryTerminated, this.CarrierTransaction.Request.ToString(), this.CarrierTransaction.Request.PduHeader.SequenceNumber);
                    return true;
                }

                var response = this.CarrierTransaction.Response;
                // From here on a response is required; if it is null, the NullReferenceException
                // is caught below and the method returns false.
                errormsg = SmppHelper.GetErrorMessage(this.CarrierTransaction.Response.PduHeader.CommandStatus);
                var messageCarrier = this.CarrierTransaction.Response as MessageCarrierResponsePdu;
                if (messageCarrier != null && messageCarrier.OptionalParams != null)
                {
                    // If the additional_status_info_text TLV is missing, an empty string is
                    // appended, so the text ends in ": ".
                    errormsg = errormsg + ": " + messageCarrier.OptionalParams.GetSpecificTlvValueString(Pdus.OptionalParameters.Tag.TLV_additional_status_info_text);
                }
                // The error text is filled in even on success; only a status other than ESME_ROK
                // makes this return true.
                return this.CarrierTransaction.Response.PduHeader.CommandStatus != SmppErrorCode.ESME_ROK;
            }
            catch (Exception exception)
            {
                // Any exception gives false along with the exception message, so callers see no
                // error flag.
                errormsg = "HasError " + exception.Message;
                return false;
            }
        }

        public string GetReferenceId()
        {
            var response = this.CarrierTransaction.Response as MessageCarrierResponsePdu;
            // Null when there is no response or the response is not a MessageCarrierResponsePdu.
            return response == null ? null : response.MessageId;
        }

        public string GetEnvelopeId()
        {
            return this.CarrierTransaction.EnvelopeId;
        }
    }
}
