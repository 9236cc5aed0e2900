using System;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Session
{
    /// <summary>
    /// The client closes a media channel.
    /// </summary>
    [RemoteClass]
    public class MediaDisconnectedEventArgs : EventArgs
    {
        public MediaDisconnectedEventArgs() { }

        public int ChannelId { get; set; }
    }
}
