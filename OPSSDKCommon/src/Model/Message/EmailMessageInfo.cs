using System;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Message
{
    /// <summary>
    /// An e-mail of an API extension and its routing result.
    /// </summary>
    [RemoteClass]
    public class EmailMessageInfo : EventArgs
    {
        public EmailMessageInfo() { }

        public string ExtensionId { get; set; }
        public EmailMessage EmailMessage { get; set; }
        public RoutingResult Result { get; set; }
    }
}
