using System;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Call
{
    /// <summary>
    /// The client asks for a media channel on a call.
    /// </summary>
    [RemoteClass]
    public class CallMediaConnectedEventArgs : EventArgs
    {
        public CallMediaConnectedEventArgs() { }

        public string CallId { get; set; }
        public int ChannelId { get; set; }
        public MediaDirection Direction { get; set; }
    }
}
