using System;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Session
{
    /// <summary>
    /// An action on a session (close, hold, transfer, DTMF, ...); ExtraParam holds e.g. the target or the digits.
    /// </summary>
    [RemoteClass]
    public class SessionActionInfo : EventArgs
    {
        public SessionActionInfo() { }

        public string SessionId { get; set; }
        public SessionAction SessionAction { get; set; }
        public Call.CallParty CallParty { get; set; }
        public string ExtraParam { get; set; }
    }
}
