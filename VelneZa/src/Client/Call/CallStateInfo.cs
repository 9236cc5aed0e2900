/*
 * Event data reporting a call's new state for a call id, with optional text; the constructor sets
 * only state, id and info.
 */
using System;

namespace VelneZa.Client.Call {
    internal class CallStateInfo : EventArgs {
        public CallStateInfo(CallState callState, string callId, string info = null) {
            CallState = callState;
            CallId = callId;
            Info = info;
        }

        public CallState CallState { get; private set; }
        public MediaType MediaType { get; private set; }
        public string Info { get; private set; }
        public string CallId { get; private set; }
    }
}
