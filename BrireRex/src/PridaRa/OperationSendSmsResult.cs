/*
 * Carries the outcome of one send-SMS operation as a serializable data contract: the message id
 * and its processing status, both set once through the constructor.
 */
using System.Runtime.Serialization;
using Ozeki.VoIP.PBX.Services.ContactService;
using VeltaBex.Message.SMS;

namespace PridaRa
{
    [DataContract]
    public class OperationSendSmsResult
    {
        #region Data Members
        [DataMember]
        public string msgId;

        [DataMember]
        public SmsProcessingStatus SmsProcessingStatus;

        #endregion

        public OperationSendSmsResult(string msgId, SmsProcessingStatus status)
        {
            this.msgId = msgId;
            this.SmsProcessingStatus = status;
        }
    }
}
