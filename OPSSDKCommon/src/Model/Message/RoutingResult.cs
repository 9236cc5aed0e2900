using System;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Message
{
    /// <summary>
    /// Where a message was routed to.
    /// </summary>
    [RemoteClass]
    public class RoutingResult : EventArgs
    {
        private RoutingResult() { }

        public RoutingResult(string destination, RoutingState state)
        {
            Destination = destination;
            State = state;
        }

        public string Destination { get; set; }
        public RoutingState State { get; set; }
    }
}
