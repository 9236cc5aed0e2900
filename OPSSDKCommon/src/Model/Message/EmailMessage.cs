using System;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Message
{
    /// <summary>
    /// An e-mail sent through an API extension.
    /// </summary>
    [RemoteClass]
    public class EmailMessage : EventArgs
    {
        public EmailMessage() { }

        public string MessageId { get; set; }
        public string Sender { get; set; }
        public string Recipient { get; set; }
        public string Subject { get; set; }
        public string Content { get; set; }
    }
}
