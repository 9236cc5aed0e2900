using System;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model
{
    /// <summary>
    /// A request the server sends to a client and matches with the answer by RequestId.
    /// </summary>
    [RemoteClass]
    public class RequestModel : EventArgs
    {
        protected RequestModel()
        {
            RequestId = Guid.NewGuid().ToString();
        }

        public string RequestId { get; set; }
    }
}
