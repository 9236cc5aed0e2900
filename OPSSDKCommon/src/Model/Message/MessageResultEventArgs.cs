using System;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Message
{
    /// <summary>
    /// Submit or delivery report of a sent message.
    /// </summary>
    [RemoteClass]
    public class MessageResultEventArgs : EventArgs
    {
        private MessageResultEventArgs() { }

        public MessageResultEventArgs(string callbackId, bool status)
        {
            CallbackId = callbackId;
            Status = status;
        }

        public string CallbackId { get; set; }
        public bool Status { get; set; }
    }
}
