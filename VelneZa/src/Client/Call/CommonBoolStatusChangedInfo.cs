/*
 * Event data for an on/off status change on a call, identified by its call id.
 */
using System;

namespace VelneZa.Client.Call {
    internal class CommonBoolStatusChangedInfo : EventArgs {
        public CommonBoolStatusChangedInfo(string callId, bool isOn) {
            CallId = callId;
            IsOn = isOn;
        }

        public string CallId { get; private set; }
        public bool IsOn { get; private set; }
    }
}
