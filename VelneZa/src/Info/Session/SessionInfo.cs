using Ozeki.VoIP.PBX.Session;

namespace VelneZa.Info.Session
{
    public class SessionInfo
    {
        public SessionInfo(ISession session)
        {
            SessionId = session.SessionID;
            MasterSessionId = session.MasterSessionID;
            SessionState = session.SessionState.ToString();
            CallerId = session.CallerInfo != null && session.CallerInfo.DialInfo != null ? session.CallerInfo.DialInfo.CallerID : null;
            DialedNumber = session.CallerInfo != null && session.CallerInfo.DialInfo != null ? session.CallerInfo.DialInfo.Dialed : null;
            StartTime = session.StartTime.ToString("s");
        }

        public string SessionId { get; private set; }
        public string MasterSessionId { get; private set; }
        public string SessionState { get; private set; }
        public string CallerId { get; private set; }
        public string DialedNumber { get; private set; }
        public string StartTime { get; private set; }
    }
}
