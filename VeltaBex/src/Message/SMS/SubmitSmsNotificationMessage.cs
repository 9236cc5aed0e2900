/*
 * Submit notification for an SMS: the envelope's MessageId becomes the CallbackId, and the
 * HeaderEnvelope is both stored and added as a message header. Status follows the driver
 * processing status.
 */
using Ozeki.VoIP.PBX.Extensions;

namespace VeltaBex.Message.SMS
{
    public class SubmitSmsNotificationMessage : SubmitMessage
    {
        public HeaderEnvelope HeaderEnvelope { get; private set; }

        public string NotifierExtensionName { get; private set; }

        /// <summary>
        /// headerEnvelope and its Env must be non-null, since both are read in the base call.
        /// </summary>
        public SubmitSmsNotificationMessage(IExtension source, string recipient, HeaderEnvelope headerEnvelope, string notifierName)
            : base(source, headerEnvelope.Env.MessageId, recipient)
            
        {
            HeaderEnvelope = headerEnvelope;
            AddHeader(headerEnvelope);
            NotifierExtensionName = notifierName;
            InitCommonStatus();

        }

        private void InitCommonStatus()
        {
            // Not-accepted, failed and terminated map to false, while accepted, sent, waiting for
            // delivery and stored map to true. Any other status, such as Unknown, keeps the false
            // set by the base constructor.
            switch (HeaderEnvelope.ProcessingStatus)
            {
                case SmsProcessingStatus.DriverNotAccepted:
                case SmsProcessingStatus.DriverSendingFailed:
                case SmsProcessingStatus.DriverSendingTerminated:
                Status = false;
                    break;
                case SmsProcessingStatus.DriverAccepted:
                case SmsProcessingStatus.DriverSentSuccessfully:
                case SmsProcessingStatus.DriverSentWaitForDelivery:
                case SmsProcessingStatus.StoredWaitForSending:
                    Status = true;
                    break;
                default:
                    break;
            }
        }
    }
}
