/*
 * Pairs an SmsMessage with a URL string in two public fields, so both travel as one object.
 */
using VeltaBex.Message.SMS;

namespace DradaRia.IncomingHandlers
{
    class SmsWithDeliveryUrl
    {
        public SmsMessage message;
        public string url;

        public SmsWithDeliveryUrl(SmsMessage message, string url)
        {
            this.message = message;
            this.url = url;
        }
    }
}
