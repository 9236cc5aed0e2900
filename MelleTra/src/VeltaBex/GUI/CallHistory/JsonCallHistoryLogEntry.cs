/*
 * Turns a CallHistoryLogEntry into a serializable form. It formats the log time as text and maps
 * the detailed PBX session state onto the smaller JsonSessionState set, while keeping the state's
 * own name in a separate string. The mapping is an ordered chain of checks in which the first
 * match wins.
 */
using Ozeki.VoIP.PBX.Session;
using VeltaBex.CallHistory;
using System.Runtime.Serialization;
using VeltaBex.GUI.CallHistory.Json;

namespace VeltaBex.GUI.CallHistory
{
    // <summary>
    // Json Call History Log entry class
    // </summary>
    // <remarks>
    // Json Call History entry is used in to serialize call history object
    // 
    // </remarks>
    [DataContract]
    public class JsonCallHistoryLogEntry {

        public JsonCallHistoryLogEntry(CallHistoryLogEntry callHistoryLog) {
            CallId = callHistoryLog.CallId;
            // Millisecond precision on a 24-hour clock. The ':' in a custom format string uses the
            // current culture's time separator.
            LogDate = callHistoryLog.LogDate.ToString("yyyy-MM-dd HH:mm:ss.fff");
            Log = callHistoryLog.Log;
            SetSessionState(callHistoryLog);
        }

        
        /// Sets current session state based on recorded call history log session state.
        private void SetSessionState(CallHistoryLogEntry callHistoryLog) {
            Ozeki.VoIP.PBX.Session.SessionState e = callHistoryLog.SessionState;
            // A routed entry is always reported as Route, whatever its session state, and returns
            // before the state checks. It is also the only case where SessionStateString is not
            // the enum name.
            if (callHistoryLog.Routed){
                SessionState = JsonSessionState.Route;
                SessionStateString = "Route";
                return;
            }

            // Order matters: a state that passes several tests gets the earliest category. For
            // example, OnHold reaches Transfer only if IsHeld returned false for it. If no test
            // matches, SessionState keeps its default enum value.
            if (e.IsRinging()) {
                SessionState = JsonSessionState.Ringing;
            }else if (e.IsHeld()) {
                SessionState = JsonSessionState.Hold;
            }else if (e == Ozeki.VoIP.PBX.Session.SessionState.OnHold || e == Ozeki.VoIP.PBX.Session.SessionState.Transferring) {
                SessionState = JsonSessionState.Transfer;
            }else if (e.IsInCall()) {
                SessionState = JsonSessionState.InCall;
            }else if (e == Ozeki.VoIP.PBX.Session.SessionState.Busy || e == Ozeki.VoIP.PBX.Session.SessionState.Blocked) {
                SessionState = JsonSessionState.Busy;
            }else if (e.IsSessionEndedWithError()) {
                SessionState = JsonSessionState.Error;
            }else if (e.IsSessionEnded()) {
                SessionState = JsonSessionState.Completed;
            }

            // Set session state string
            SessionStateString = callHistoryLog.SessionState.ToString();
        }

        [DataMember]
        public string CallId { get; private set; }

        [DataMember]
        public string LogDate { get; private set; }

        [DataMember]
        public JsonSessionState SessionState { get; private set; }

        [DataMember]
        public string SessionStateString { get; private set; }

        [DataMember]
        public string Log { get; private set; }
    }
}
