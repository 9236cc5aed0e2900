/*
 * Delivery notification for an SMS: it wraps a HeaderEnvelope and takes its Status from the
 * delivery report inside it. The PBX message id becomes the CallbackId, and Status starts false
 * from the base constructor before InitCommonStatus overwrites it.
 */
using Ozeki.VoIP.PBX.Extensions;

namespace VeltaBex.Message.SMS
{
    public class DeliverySmsNotificationMessage : DeliveryMessage
    {
        public HeaderEnvelope HeaderEnvelope { get; set; }

        public DeliverySmsNotificationMessage(IExtension source, string recipient,string pbxMessageId, HeaderEnvelope headerEnvelope) : base(source, recipient, pbxMessageId)

        {
            HeaderEnvelope = headerEnvelope;
            // HeaderEnvelope must be assigned first, and a null headerEnvelope throws inside this
            // call.
            InitCommonStatus();
        }

        /// <summary>
        /// Rejected, Undeliverable, Expired and Deleted count as failures; every other code counts as success. A
        /// non-report envelope keeps the default false.
        /// </summary>
        private void InitCommonStatus()
        {
            // Only delivery-report envelopes carry a status code, so text envelopes leave Status
            // at false.
            var deliveryReport = HeaderEnvelope.Env as EnvelopeDeliveryReport;
            if (deliveryReport == null)
            {
                return;
            }
            switch (deliveryReport.StatusCode)
            {
                case DeliveryStatus.Rejected:
                    Status = false;
                    break;
                case DeliveryStatus.Undeliverable:
                    Status = false;
                    break;
                case DeliveryStatus.Expired:
                case DeliveryStatus.Deleted:
                    Status = false;
                    break;
                default:
                    Status = true;
                    break;
            }
        }
    }
}
