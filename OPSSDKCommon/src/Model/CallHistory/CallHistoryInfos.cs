using System;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.CallHistory
{
    /// <summary>
    /// A page of the call history and the number of all matching entries.
    /// </summary>
    [RemoteClass]
    public class CallHistoryInfos : EventArgs
    {
        private CallHistoryInfos() { }

        public CallHistoryInfos(IEnumerable<CallHistoryInfo> items, int totalRows)
        {
            Items = items.ToList();
            TotalRows = totalRows;
        }

        public List<CallHistoryInfo> Items { get; set; }
        public int TotalRows { get; set; }
    }
}
