/*
 * Base for status reports: a platform message with empty content and MessageType "Report", a
 * success flag, and in CallbackId the ID of the message being reported on.
 */
using Ozeki.VoIP;

namespace VeltaBex.Message
{
    public class ReportMessage : Ozeki.VoIP.Message
    {
        /// <summary>
        /// Subclasses overwrite this after construction from their own status rules.
        /// </summary>
        public bool Status { get; protected set; }

        public string CallbackId { get; private set; }

        public ReportMessage(IExtensionBase source, string callbackId, bool status = false, string recipient = null)
            : base(source, recipient, "")
        {
            CallbackId = callbackId;
            Status = status;
            MessageType = "Report";
        }

        public ReportMessage(string id, IExtensionBase source, string callbackId, bool status = false, string recipient = null)
            : base(source, recipient, "")
        {
            // Replaces the ID assigned by the base constructor with the caller's id.
            ID = id;
            CallbackId = callbackId;
            Status = status;
            MessageType = "Report";
        }
    }
}
