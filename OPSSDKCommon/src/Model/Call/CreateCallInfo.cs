using System;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Call
{
    /// <summary>
    /// A call the client asks an extension to make; CallId is filled in by the server.
    /// </summary>
    [RemoteClass]
    public class CreateCallInfo : EventArgs
    {
        public CreateCallInfo() { }

        public string ExtensionId { get; set; }
        public string CallId { get; set; }
        public string OtherParty { get; set; }
        public string CallerUsername { get; set; }
        public string CallerDisplayName { get; set; }
        public Ozeki.VoIP.CallType CallType { get; set; }
    }
}
