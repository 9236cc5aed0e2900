using System;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Route
{
    /// <summary>
    /// Where a call is routed to: the number to dial, the caller ID shown and the ring time in seconds.
    /// </summary>
    [RemoteClass]
    public class Destination : EventArgs
    {
        private Destination() { }

        public Destination(string callerId, string dialedNumber, string originalDialedNumber, int ringTime, SessionMode sessionMode)
        {
            CallerID = callerId;
            DialedNumber = dialedNumber;
            OriginalDialedNumber = originalDialedNumber;
            RingTime = ringTime;
            SessionMode = sessionMode;
        }

        public string CallerID { get; set; }
        public string DialedNumber { get; set; }
        public string OriginalDialedNumber { get; set; }
        public int RingTime { get; set; }
        public SessionMode SessionMode { get; set; }
    }
}
