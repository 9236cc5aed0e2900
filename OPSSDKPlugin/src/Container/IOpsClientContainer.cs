/*
 * Contract for a store of connected OPSClient objects: register, unregister and enumerate them,
 * with events for additions and removals.
 */
using System.Collections.Generic;
using Ozeki.VoIP;

namespace OPSSDKPlugin.Container
{
    interface IOpsClientContainer
    {
        event System.EventHandler<VoIPEventArgs<OPSClient>> OpsClientAdded;
        event System.EventHandler<VoIPEventArgs<OPSClient>> OpsClientRemoved;
        void Register(OPSClient client);
        void Unregister(OPSClient client);
        IEnumerable<OPSClient> GetOpsClients();
    }
}
