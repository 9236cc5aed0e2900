using System;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Message
{
    /// <summary>
    /// A message report for an API extension.
    /// </summary>
    [RemoteClass]
    public class MessageInfo : EventArgs
    {
        private MessageInfo() { }

        public MessageInfo(string extensionId, MessageResultEventArgs result)
        {
            ExtensionId = extensionId;
            Result = result;
        }

        public string ExtensionId { get; set; }
        public MessageResultEventArgs Result { get; set; }
    }
}
