using System;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Call
{
    /// <summary>
    /// An action on a call (answer, hang up, transfer, ...); ExtraParam holds e.g. the transfer target.
    /// </summary>
    [RemoteClass]
    public class CallActionInfo : EventArgs
    {
        public CallActionInfo() { }

        public string ExtensionId { get; set; }
        public string CallId { get; set; }
        public CallAction CallAction { get; set; }
        public string ExtraParam { get; set; }
    }
}
