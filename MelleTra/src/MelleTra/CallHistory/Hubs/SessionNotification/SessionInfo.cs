/*
 * Holds a snapshot of one call session as strings that can be serialized for the call history
 * notification client. The constructor reads every value from the session once, so later changes
 * to the session do not show up here.
 */
using Ozeki.VoIP.PBX.Session;
using System.Runtime.Serialization;
using System;
using System.Net;

namespace MelleTra.CallHistory.Hubs.SessionNotification
{
    [DataContract]
    public class SessionInfo
    {
        [DataMember]
        public string StartTime { get; private set; }
        [DataMember]
        public string MasterSessionId { get; private set; }
        [DataMember]
        public string SessionId { get; private set; }   
        [DataMember]
        public string SessionState { get; set; }
        [DataMember]
        public string Source { get; private set; }
        [DataMember]
        public string SourceUrl { get; set; }
        [DataMember]
        public string CallerId { get; private set; }
        [DataMember]
        public string CallerIdUrl { get; set; }
        [DataMember]
        public string Dialed { get; private set; }
        [DataMember]
        public string DialedUrl { get; set; }
        [DataMember]
        public string Destination { get; private set; }
        [DataMember]
        public string DestinationUrl { get; set; }
        

        public SessionInfo(ISession session)
        {
            // This is the local clock when the object is built, not the session's own start,
            // formatted as year-month-day and 24-hour time.
            StartTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            MasterSessionId = session.MasterSessionID;
            SessionId = session.SessionID;
            SessionState = session.SessionState.ToString();
            Source = session.CallerInfo.Owner.ExtensionID;
            // Each Url field starts as the HTML-encoded raw value, so characters such as < and &
            // show as text. The notification service may later overwrite these fields with link or
            // tooltip markup, which is why they have public setters.
            SourceUrl = WebUtility.HtmlEncode(Source);
            CallerId = session.CallerInfo.DialInfo.CallerID;
            CallerIdUrl = WebUtility.HtmlEncode(CallerId);
            Dialed = session.CallerInfo.DialInfo.Dialed;
            DialedUrl = WebUtility.HtmlEncode(Dialed);
            Destination = session.CalleeInfo.Owner.ExtensionID;
            DestinationUrl = WebUtility.HtmlEncode(Destination);
        }
    }
}
