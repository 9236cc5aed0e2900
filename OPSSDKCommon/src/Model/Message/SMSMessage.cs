using System;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Message
{
    /// <summary>
    /// An SMS sent or received through an API extension.
    /// </summary>
    [RemoteClass]
    public class SMSMessage : EventArgs
    {
        private SMSMessage() { }

        public SMSMessage(string recipient, string content, string sender)
        {
            Recipient = recipient;
            Content = content;
            Sender = sender;
        }

        public string MessageId { get; set; }
        public string Sender { get; set; }
        public string Recipient { get; set; }
        public string Content { get; set; }
    }
}
