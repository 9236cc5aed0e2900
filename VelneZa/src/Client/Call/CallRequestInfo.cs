/*
 * Event data for a client's dial request: call id, number to dial (which stays settable) and media
 * type.
 */
using System;

namespace VelneZa.Client.Call {
    internal class CallRequestInfo : EventArgs {
        public CallRequestInfo(string callId, string dial, MediaType mediaType) {
            CallId = callId;
            PhoneNumber = dial;
            MediaType = mediaType;
        }

        public string CallId { get; private set; }
        public string PhoneNumber { get; set; }
        public MediaType MediaType { get; private set; }
    }
}
