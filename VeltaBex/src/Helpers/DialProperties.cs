/*
 * Bundles an SRTP mode with an optional call type; both setters are internal, so outside
 * assemblies can only read them.
 */
using Ozeki.VoIP;

namespace VeltaBex.Helpers
{
    public class DialProperties
    {
        public SRTPMode SRTPMode { get; internal set; }
        public CallType? CallType { get; internal set; }

        public DialProperties(CallType? callType, SRTPMode srtpMode)
        {
            SRTPMode = srtpMode;
            CallType = callType;
        }
    }
}
