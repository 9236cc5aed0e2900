/*
 * Keeps the connected OPSClient instances in a ConcurrentList and raises an event for each
 * registration and removal. Register adds with no check for an existing entry. Unregister raises
 * OpsClientRemoved whether or not TryRemove found the client. GetOpsClients hands out the list
 * object itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using GarmeNia.Concurrent;
using Ozeki.VoIP;

namespace OPSSDKPlugin.Container
{
    [Export(typeof(IOpsClientContainer))]
    class OpsClientContainer : IOpsClientContainer
    {
        public event EventHandler<VoIPEventArgs<OPSClient>> OpsClientAdded;
        public event EventHandler<VoIPEventArgs<OPSClient>> OpsClientRemoved;

        private ConcurrentList<OPSClient> _opsClients;

        public OpsClientContainer()
        {
            _opsClients = new ConcurrentList<OPSClient>();
        }

        public void Register(OPSClient client)
        {
            _opsClients.Add(client);
            OnOpsClientAdded(new VoIPEventArgs<OPSClient>(client));
        }

        public void Unregister(OPSClient client)
        {
            _opsClients.TryRemove(client);
            OnOpsClientRemoved(new VoIPEventArgs<OPSClient>(client));
        }

        public IEnumerable<OPSClient> GetOpsClients()
        {
            return _opsClients;
        }

        private void OnOpsClientAdded(VoIPEventArgs<OPSClient> e)
        {
            // Copying the delegate to a local before the null check means a handler removed on
            // another thread between the check and the call cannot cause a null invocation.
            EventHandler<VoIPEventArgs<OPSClient>> handler = OpsClientAdded;
            if (handler != null) handler(this, e);
        }

        private void OnOpsClientRemoved(VoIPEventArgs<OPSClient> e)
        {
            // Uses the same local-copy pattern as OnOpsClientAdded.
            EventHandler<VoIPEventArgs<OPSClient>> handler = OpsClientRemoved;
            if (handler != null) handler(this, e);
        }
    }
}
