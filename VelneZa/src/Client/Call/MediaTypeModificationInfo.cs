/*
 * Event data for changing a call's media type: the call and other party ids, the media type, a
 * command string and an answer flag. Command and other party id remain settable after
 * construction.
 */
using System;

namespace VelneZa.Client.Call {
    internal class MediaTypeModificationInfo : EventArgs {
        public MediaTypeModificationInfo(string otherPartyId, string callId, MediaType mediaType, string command, bool answer) {
            OtherPartyId = otherPartyId;
            CallId = callId;
            MediaType = mediaType;
            Command = command;
            Answer = answer;
        }

        public string CallId { get; private set; }
        public string Command { get; set; }
        public MediaType MediaType { get; private set; }
        public bool Answer { get; private set; }
        public string OtherPartyId { get; set; }
    }
}
