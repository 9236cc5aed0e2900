using System;
using VeltaBex.Message;

namespace VeltaBex.GartaTor.Notifications
{
    /// <summary>
    /// This notification is sent when the system reported that an SMS submitted
    /// before with the SendSMS command has reached its destination.
    /// The target URL is set in that command.
    /// </summary>
    [NotificationDescription("SMSDeliveryReport", "Sent when the system reported that an SMS submitted before with the SendSMS command has reached its destination. The target URL is set in that command.", CommandCategory.ApiExtension)]
    public class SmsDeliveryNotification : HttpNotification
    {
        /// <summary>
        /// Type name of this notification.
        /// </summary>
        public const string NotificationType = "SMSDeliveryReport";

        /// <summary>
        /// Creates an instance of the SmsDeliveryNotification class.
        /// </summary>
        /// <param name="deliveryMessage">The delivery report received.</param>
        /// <param name="apiExtension">The API extension who has submitted the SMS.</param>
        public SmsDeliveryNotification(ReportMessage deliveryMessage, string apiExtension)
        {
            // The report's CallbackId is used as ID, so it should equal the SMS ID given in
            // IncomingSmsNotification or SendSMS.
            this.Delivered = deliveryMessage.Status;
            ID = deliveryMessage.CallbackId;
            ApiExtension = apiExtension;
            // This name is set last, unlike the other constructors; the order does not matter.
            NotificationName = NotificationType;
        }

        /// <summary>
        /// Gets or sets true if message has sent successfully.
        /// </summary>
        [HttpParam("If message is delivered, the value is true, false otherwise.", "true", false, false)]
        public bool Delivered { get; set; }

        /// <summary>
        /// Gets or sets the ID of the SMS for which this notification is sent.
        /// </summary>
        [HttpParam("ID of the message for which delivery report received.", "{03E451C4-B97C-481B-8818-C3BC6EFEA036}", false, false)]
        public String ID { get; set; }

        /// <summary>
        /// Gets or sets the ID of the API extension who originally sent the SMS.
        /// </summary>
        [HttpParam("ID of the API extension who originally sent the SMS.", "200", false, false)]
        public string ApiExtension { get; set; }
    }
}
