/*
 * Keeps one OpsClientSessionMediaManager per OPS client, created in Add, and closes and drops it
 * when that client disconnects.
 */
using System;
using System.Collections.Concurrent;
using OPSSDKCommon;
using OPSSDKCommon.Model;

namespace OPSSDKPlugin.Managers
{
    internal class SessionMediaManager
    {
        private ConcurrentDictionary<OPSClient, OpsClientSessionMediaManager> clientMediaManagers;

        public SessionMediaManager()
        {
            clientMediaManagers = new ConcurrentDictionary<OPSClient, OpsClientSessionMediaManager>();
        }

        public void Add(OPSClient opsClient)
        {
            opsClient.Disconnected += opsClient_Disconnected;
            // A client that is already present keeps its existing manager, because TryAdd does not
            // replace it.
            clientMediaManagers.TryAdd(opsClient, new OpsClientSessionMediaManager(opsClient));
        }

        private void opsClient_Disconnected(object sender, EventArgs e)
        {
            OPSClient opsClient = (OPSClient)sender;
            OpsClientSessionMediaManager manager;

            // TryRemove makes a repeated Disconnected for the same client do nothing.
            if (clientMediaManagers.TryRemove(opsClient, out manager))
            {
                manager.Close();
            }
        }
    }
}
