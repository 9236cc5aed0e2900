/*
 * Delivery-report envelope that adds a status code and a reason, with its own type label and
 * string form.
 */
using System.Runtime.Serialization;

namespace VeltaBex.Message.SMS
{
    [DataContract]
    public class EnvelopeDeliveryReport : Envelope
    {
        [DataMember]
        public DeliveryStatus StatusCode;
        [DataMember]
        public string DeliveyReason;

        public EnvelopeDeliveryReport()
        {
            DeliveyReason = "";
            CallbackId = "";
        }

        public override string GetTypeString()
        {
            return "DELIVERYREPORT";
        }

        protected override string GetAsString()
        {
            // Placeholder 6 is StatusCode and 5 is MessageData, so the status prints before the
            // data even though the arguments are listed the other way round.
            return string.Format("'{0}' id: {1} Originator: {2}, Recipient: {3}, CallbackId:{4}, ReportStatus: {6}, Data: {5}, ", GetTypeString(),
            MessageId, Originator, Recipient, CallbackId, MessageData, StatusCode);
        }
    }
}
