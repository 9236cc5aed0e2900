using System;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Session
{
    /// <summary>
    /// A PBX session as the clients see it.
    /// </summary>
    [RemoteClass]
    public class SessionInfo : EventArgs
    {
        private SessionInfo() { }

        public SessionInfo(string sessionId, Ozeki.VoIP.PBX.Session.SessionState state, string callerExtensionId, string calleeExtensionId,
            string callerId, string dialedNumber, string callerCallId, string calleeCallId, DateTime startTime,
            Enum direction, TimeSpan ringDuration, TimeSpan talkDuration, TimeSpan stateDuration)
        {
            SessionId = sessionId;
            State = state;
            CallerExtensionId = callerExtensionId;
            CalleeExtensionId = calleeExtensionId;
            CallerId = callerId;
            DialedNumber = dialedNumber;
            CallerCallId = callerCallId;
            CalleeCallId = calleeCallId;
            StartTime = startTime;
            Direction = direction.ToString();
            RingDuration = ringDuration;
            TalkDuration = talkDuration;
            StateDuration = stateDuration;
        }

        public string SessionId { get; set; }
        public Ozeki.VoIP.PBX.Session.SessionState State { get; set; }
        public string CallerExtensionId { get; set; }
        public string CalleeExtensionId { get; set; }
        public string CallerId { get; set; }
        public string DialedNumber { get; set; }
        public string CallerCallId { get; set; }
        public string CalleeCallId { get; set; }
        public DateTime StartTime { get; set; }
        public string Direction { get; set; }
        public TimeSpan RingDuration { get; set; }
        public TimeSpan TalkDuration { get; set; }
        public TimeSpan StateDuration { get; set; }
    }
}
