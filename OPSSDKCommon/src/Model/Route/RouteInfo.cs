using System;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Route
{
    /// <summary>
    /// A routing question to an interceptor client; Result is its answer (null: the dial plan decides).
    /// </summary>
    [RemoteClass]
    public class RouteInfo : EventArgs
    {
        private RouteInfo() { }

        public RouteInfo(RouteParams routeParams)
        {
            RequestId = Guid.NewGuid().ToString();
            Params = routeParams;
        }

        public string RequestId { get; set; }
        public RouteParams Params { get; set; }
        public Destination Result { get; set; }
    }
}
