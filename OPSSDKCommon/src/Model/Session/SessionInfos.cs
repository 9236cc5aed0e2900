using System;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Session
{
    /// <summary>
    /// The active sessions.
    /// </summary>
    [RemoteClass]
    public class SessionInfos : EventArgs
    {
        private SessionInfos() { }

        public SessionInfos(List<SessionInfo> sessions)
        {
            Sessions = sessions;
        }

        public List<SessionInfo> Sessions { get; set; }
    }
}
