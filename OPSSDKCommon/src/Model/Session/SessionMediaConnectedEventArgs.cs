using System;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Session
{
    /// <summary>
    /// The client asks for a media channel on a party of a session.
    /// </summary>
    [RemoteClass]
    public class SessionMediaConnectedEventArgs : EventArgs
    {
        public SessionMediaConnectedEventArgs() { }

        public string SessionId { get; set; }
        public Call.CallParty CallParty { get; set; }
        public int ChannelId { get; set; }
        public MediaDirection MediaDirection { get; set; }
    }
}
