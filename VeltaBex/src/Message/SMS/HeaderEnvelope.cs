/*
 * Message header that attaches an SMS envelope together with a notification type, a driver
 * processing status and free extra text.
 */
using Ozeki.VoIP;

namespace VeltaBex.Message.SMS
{
    public class HeaderEnvelope : IMessageHeader
    {
        public Envelope Env { get; private set; }
        public NotificationType NotificationType { get; set; }
        public SmsProcessingStatus ProcessingStatus { get; private set; }

        public string ExtraInfo { get; set; }

        /// <summary>
        /// A call passing only an envelope and a notification type binds to the next constructor
        /// under C# overload rules, because that one needs no default, so this constructor is
        /// reached only with an explicit processingStatus.
        /// </summary>
        public HeaderEnvelope(Envelope env, NotificationType notificationType, SmsProcessingStatus processingStatus = SmsProcessingStatus.DriverAccepted)
        {
            Env = env;
            ProcessingStatus = processingStatus;
            NotificationType = notificationType;
            ExtraInfo = "";
        }

        /// <summary>
        /// ProcessingStatus is Unknown here, and the notification type defaults to OutGoingSms.
        /// </summary>
        public HeaderEnvelope(Envelope env, NotificationType notification = NotificationType.OutGoingSms)
        {
            Env = env;
            ProcessingStatus = SmsProcessingStatus.Unknown;
            NotificationType = notification;
            ExtraInfo = "";
        }
    }
}
