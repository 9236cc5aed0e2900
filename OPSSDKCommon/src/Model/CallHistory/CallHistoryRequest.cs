using System;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.CallHistory
{
    /// <summary>
    /// A call history query of a client and its result.
    /// </summary>
    [RemoteClass]
    public class CallHistoryRequest : EventArgs
    {
        public CallHistoryRequest() { }

        public int PageNumber { get; set; }
        public int PageRows { get; set; }
        public string GeneralSearch { get; set; }
        public bool SearchInChildSessions { get; set; }
        public string Source { get; set; }
        public string CallerId { get; set; }
        public string DialedNumber { get; set; }
        public string Destination { get; set; }
        public string SessionState { get; set; }
        public DateTime FromDate { get; set; }
        public CallHistoryInfos Result { get; set; }
    }
}
