using System;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Call
{
    /// <summary>
    /// An error of a call of an extension.
    /// </summary>
    [RemoteClass]
    public class CallErrorInfo : EventArgs
    {
        public CallErrorInfo() { }

        public string ExtensionId { get; set; }
        public string CallId { get; set; }
        public string Error { get; set; }
    }
}
