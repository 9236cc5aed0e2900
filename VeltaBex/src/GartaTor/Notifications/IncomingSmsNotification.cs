using System;
using VeltaBex.Message.SMS;

namespace VeltaBex.GartaTor.Notifications
{
    /// <summary>
    /// This notification is sent when an API extension receives an SMS.
    /// The target URL is set in the HTTP API configuration.
    /// </summary>
    [NotificationDescription("IncomingSMS", "Sent when an API extension receives an SMS. This can be achived when the proper dialplan rules are set. The target URL is set in the HTTP API configuration.", CommandCategory.ApiExtension)]
    public class IncomingSmsNotification : HttpNotification
    {
        /// <summary>
        /// Name of the notification.
        /// </summary>
        public const string NotificationType = "IncomingSMS";

        /// <summary>
        /// Creates an instance of the IncomingSmsNotification class with default values.
        /// </summary>
        public IncomingSmsNotification() { }

        /// <summary>
        /// Creates an instance of the IncomingSmsNotification class.
        /// </summary>
        /// <param name="message">The recieved SMS.</param>
        /// <param name="apiExtension">Name of the API extension which has recieved the SMS.</param>
        public IncomingSmsNotification(SmsMessage message, string apiExtension)
        {
            // The message must be non-null; its ID is kept so a later delivery report can be tied
            // to it.
            this.NotificationName = NotificationType;
            this.Sender = message.Sender;
            this.Recipient = message.Recipient;
            this.ID = message.ID;
            this.Message = message.Content;
            ApiExtension = apiExtension;
        }

        /// <summary>
        /// Gets or sets the source number of the SMS.
        /// </summary>
        [HttpParam("SMS source number.", "3013340", false, false)]
        public String Sender { get; set; }

        /// <summary>
        /// Gets or sets the destination number of the SMS.
        /// </summary>
        [HttpParam("SMS destination number.", "5520133", false, false)]
        public String Recipient { get; set; }

        /// <summary>
        /// Gets or sets the ID of this message. It's useful when a delivery notification received later.
        /// </summary>
        [HttpParam("ID of this message. It's useful when a delivery notification received later.", "{03E451C4-B97C-481B-8818-C3BC6EFEA036}", false, false)]
        public String ID { get; set; }

        /// <summary>
        /// Gets or sets the ID of the API extension who received the SMS.
        /// </summary>
        [HttpParam("ID of the API extension who received the SMS.", "200", false, false)]
        public string ApiExtension { get; set; }

        /// <summary>
        /// Gets or sets the content of the SMS.
        /// </summary>
        [HttpParam("Content of the SMS.", "Hello", false, false)]
        public String Message { get; set; }
    }
}
