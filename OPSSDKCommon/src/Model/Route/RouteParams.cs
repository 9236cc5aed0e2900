using System;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Route
{
    /// <summary>
    /// The call to route and the destination the dial plan proposes.
    /// </summary>
    [RemoteClass]
    public class RouteParams : EventArgs
    {
        private RouteParams() { }

        public RouteParams(CallInfo callInfo, Destination destination, Enum state)
        {
            CallInfo = callInfo;
            Destination = destination;
            State = state.ToString();
        }

        public CallInfo CallInfo { get; set; }
        public Destination Destination { get; set; }
        public string State { get; set; }
    }
}
