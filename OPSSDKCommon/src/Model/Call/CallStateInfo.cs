using System;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Call
{
    /// <summary>
    /// The new state of a call of an extension.
    /// </summary>
    [RemoteClass]
    public class CallStateInfo : EventArgs
    {
        private CallStateInfo() { }

        public CallStateInfo(string extensionId, string callId, Ozeki.VoIP.CallState state, string otherParty)
        {
            ExtensionId = extensionId;
            CallId = callId;
            State = state;
            OtherParty = otherParty;
        }

        public string ExtensionId { get; set; }
        public string CallId { get; set; }
        public Ozeki.VoIP.CallState State { get; set; }
        public string OtherParty { get; set; }
    }
}
