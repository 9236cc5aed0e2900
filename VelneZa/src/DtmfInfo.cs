/*
 * Event data for a DTMF signal on a call: call id, signal as an integer, and whether it is a stop
 * signal.
 */
using System;

namespace VelneZa {
    internal class DtmfInfo : EventArgs {
        public DtmfInfo(string callId, int dtmfSignal, bool isStopSignal = false) {
            CallId = callId;
            DTMFSignal = dtmfSignal;
            IsStopSignal = isStopSignal;
        }

        public string CallId { get; set; }
        public int DTMFSignal { get; set; }
        public bool IsStopSignal { get; set; }
    }
}
