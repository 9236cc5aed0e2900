using System;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.CallHistory
{
    /// <summary>
    /// One call history entry.
    /// </summary>
    [RemoteClass]
    public class CallHistoryInfo : EventArgs
    {
        private CallHistoryInfo() { }

        public CallHistoryInfo(DateTime dateTime, string source, string callerId, string destination, Ozeki.VoIP.PBX.Session.SessionState sessionState, string sourceType, TimeSpan talkDuration, string callDirection, string sessionId, string masterSessionId, string destinationType, string dialedNumber, string modifiedDialedNumber, string recordingPath)
        {
            DateTime = dateTime;
            Source = source;
            CallerId = callerId;
            Destination = destination;
            SessionState = sessionState;
            SourceType = sourceType;
            TalkDuration = talkDuration;
            CallDirection = callDirection;
            SessionId = sessionId;
            MasterSessionId = masterSessionId;
            DestinationType = destinationType;
            DialedNumber = dialedNumber;
            ModifiedDialedNumber = modifiedDialedNumber;
            RecordingPath = recordingPath;
        }

        public DateTime DateTime { get; set; }
        public string Source { get; set; }
        public string CallerId { get; set; }
        public string Destination { get; set; }
        public Ozeki.VoIP.PBX.Session.SessionState SessionState { get; set; }
        public string SourceType { get; set; }
        public TimeSpan TalkDuration { get; set; }
        public string CallDirection { get; set; }
        public string SessionId { get; set; }
        public string MasterSessionId { get; set; }
        public string DestinationType { get; set; }
        public string DialedNumber { get; set; }
        public string ModifiedDialedNumber { get; set; }
        public string RecordingPath { get; set; }
    }
}
