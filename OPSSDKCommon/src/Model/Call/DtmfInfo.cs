using System;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Call
{
    /// <summary>
    /// A DTMF signal on a call.
    /// </summary>
    [RemoteClass]
    public class DtmfInfo : EventArgs
    {
        private DtmfInfo() { }

        public DtmfInfo(string extensionId, string callId, DtmfNamedEvents dtmf, int duration)
        {
            ExtensionId = extensionId;
            CallId = callId;
            Dtmf = dtmf;
            Duration = duration;
        }

        public string ExtensionId { get; set; }
        public string CallId { get; set; }
        public DtmfNamedEvents Dtmf { get; set; }
        public int Duration { get; set; }
    }
}
