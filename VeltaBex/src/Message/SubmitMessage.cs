/*
 * Report message for submit results, with an optional caller-chosen ID.
 */
using Ozeki.VoIP;

namespace VeltaBex.Message
{
    public class SubmitMessage : ReportMessage
    {
        public SubmitMessage(IExtensionBase source, string callbackId, string recipient = null, bool status = false)
            : base(source, callbackId, status, recipient)
        {
        }

        public SubmitMessage(string id, IExtensionBase source, string callbackId, string recipient = null, bool status = false)
            : base(source, callbackId, status, recipient)
        {
            // Replaces the ID that the base constructor assigned.
            ID = id;
        }

    }
}
