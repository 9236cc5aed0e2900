using System;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Route
{
    /// <summary>
    /// The call being routed.
    /// </summary>
    [RemoteClass]
    public class CallInfo : EventArgs
    {
        private CallInfo() { }

        public CallInfo(string callerId, string sessionId, string dialedNumber, string sourceExtensionId)
        {
            CallerId = callerId;
            SessionId = sessionId;
            DialedNumber = dialedNumber;
            SourceExtensionId = sourceExtensionId;
        }

        public string CallerId { get; set; }
        public string SessionId { get; set; }
        public string DialedNumber { get; set; }
        public string SourceExtensionId { get; set; }
    }
}
