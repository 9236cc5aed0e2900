/*
 * Event data naming the call to redirect and the dial string to redirect it to.
 */
using System;

namespace VelneZa.Client.Call {
    internal class RedirectionInfo : EventArgs {
        public RedirectionInfo(string callId, string dial) {
            CallId = callId;
            Dial = dial;
        }

        public string CallId { get; private set; }
        public string Dial { get; private set; }
    }
}
