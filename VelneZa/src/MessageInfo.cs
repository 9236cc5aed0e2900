/*
 * Event arguments carrying a call ID and a message text, both fixed at construction.
 */
using System;

namespace VelneZa
{
    internal class MessageInfo : EventArgs
    {
        public MessageInfo(string callId, string message)
        {
            CallId = callId;
            Message = message;
        }

        public string CallId { get; private set; }
        public string Message { get; private set; }
    }
}
