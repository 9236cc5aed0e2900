using System;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Session
{
    /// <summary>
    /// The client asks the PBX to set up a call between two parties.
    /// </summary>
    [RemoteClass]
    public class CallSetupRequest : EventArgs
    {
        public CallSetupRequest() { }

        public string Caller { get; set; }
        public string Calle { get; set; }
    }
}
