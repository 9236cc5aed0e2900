/*
 * Event data pairing a master session ID with a recording path. Both are set in the constructor
 * and read-only outside the class.
 */
using System;

namespace VeltaBex.CallRecording
{
    public class CallRecordingInfo : EventArgs
    {
        public CallRecordingInfo(string masterSessionId, string callRecordingPath)
        {
            MasterSessionId = masterSessionId;
            RecordingPath = callRecordingPath;
        }

        public string RecordingPath { get; private set; }
        public string MasterSessionId { get; private set; }
    }
}
