/*
 * A report message for delivery results; it forwards its arguments to ReportMessage, reordering
 * recipient and status to match that constructor.
 */
using Ozeki.VoIP.PBX.Extensions;

namespace VeltaBex.Message
{
    public class DeliveryMessage : ReportMessage
    {
        public DeliveryMessage(IExtension source, string recipient, string callbackId, bool status = false)
            : base(source, callbackId, status, recipient)
        {
        }
    }
}
