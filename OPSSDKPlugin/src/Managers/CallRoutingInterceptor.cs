/*
 * Turns a PBX routing query into a request to one remote OPS client and blocks the PBX thread
 * until a matching reply arrives or five seconds pass. GetDestination builds the request with a
 * proposed destination taken from the dialed number. WaitForResponse stores a callback under the
 * request id in routeActions, and the RouteInfoReceived handler later removes and runs that
 * callback. On timeout, the waiting path removes the callback itself and runs it with null.
 * Dispose runs every callback still pending with null. Whenever the callback gets null,
 * GetDestination returns null to the dialplan.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using OPSSDKCommon.Model.Route;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Dialplan;
using VeltaBex;
using RouteInfo = OPSSDKCommon.Model.Route.RouteInfo;
using Destination = OPSSDKCommon.Model.Route.Destination;

namespace OPSSDKPlugin.Managers
{
    internal class CallRoutingInterceptor : ICallRoutingInterceptor
    {
        private OPSClient opsClient;
        /// <summary>
        /// Request id to the callback of the thread waiting for that request; the callback stores
        /// the reply and releases the wait.
        /// </summary>
        private ConcurrentDictionary<string, Action<Destination>> routeActions;
        /// <summary>
        /// 0 until Dispose first runs, then 1.
        /// </summary>
        private int disposed;

        public CallRoutingInterceptor(OPSClient opsClient)
        {
            Name = "OPS SDK: " + opsClient.RemoteEndPoint;
            routeActions = new ConcurrentDictionary<string, Action<Destination>>();
            this.opsClient = opsClient;
            opsClient.RouteInfoReceived += opsClient_RouteInfoReceived;
        }

        public string Name
        {
            get;
            private set;
        }

        public IDialplanResult GetDestination(Ozeki.VoIP.PBX.RouteInfo pbxRouteInfo)
        {
            CallInfo callInfo = new CallInfo(
                pbxRouteInfo.DialInfo.CallerID,
                pbxRouteInfo.SessionIds.SessionId,
                pbxRouteInfo.DialInfo.Dialed,
                pbxRouteInfo.SourceExtension.ExtensionID);

            RouteInfo routeInfo = new RouteInfo(new RouteParams(callInfo, new Destination(pbxRouteInfo.DialInfo.CallerID, pbxRouteInfo.DialInfo.Dialed, pbxRouteInfo.DialInfo.Dialed, 90, SessionMode.Loose), pbxRouteInfo.State));
            // Blocks this thread for up to five seconds.
            Destination destination = WaitForResponse(routeInfo);

            if (destination == null)
            {
                return null;
            }

            // Builds the PBX destination from the reply's DialedNumber and CallerID and copies its
            // RingTime.
            return new Ozeki.VoIP.PBX.Dialplan.Destination(new DialInfo(destination.DialedNumber, destination.CallerID)) { RingTime = destination.RingTime };
        }

        private Destination WaitForResponse(RouteInfo routeInfo)
        {
            using (ManualResetEventSlim manResetSlim = new ManualResetEventSlim())
            {
                Destination destination = null;

                // The callback is registered before the request is sent, so a reply that arrives
                // before Wait starts still finds it.
                routeActions.TryAdd(routeInfo.RequestId, (res) =>
                {
                    destination = res;
                    manResetSlim.Set();
                });

                opsClient.GetDestination(routeInfo);
                Action<Destination> action;

                // The entry is removed here only if the wait timed out and the reply handler has
                // not already taken it.
                if (!manResetSlim.Wait(TimeSpan.FromSeconds(5))
                    && routeActions.TryRemove(routeInfo.RequestId, out action))
                {
                    // Running the callback with null leaves destination null, so the caller
                    // returns null.
                    action(null);
                }

                return destination;
            }
        }

        private void opsClient_RouteInfoReceived(object sender, RouteInfo e)
        {
            Action<Destination> action;

            if (routeActions.TryRemove(e.RequestId, out action))
            {
                action(e.Result);
            }
        }

        public void Dispose()
        {
            // Only the first call passes; Interlocked.Exchange makes later or concurrent calls
            // return at once.
            if (Interlocked.Exchange(ref disposed, 1) != 0)
            {
                return;
            }

            // Releases each blocked GetDestination with a null destination instead of letting it
            // wait out the five seconds.
            foreach (Action<Destination> action in routeActions.Values)
            {
                action(null);
            }

            routeActions.Clear();
        }
    }
}
