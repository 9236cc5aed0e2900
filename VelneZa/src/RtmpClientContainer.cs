/*
 * Holds the connected RTMP clients and turns their lifecycle into three container events. Register
 * subscribes to the client's state changes, stores the client and raises RtmpClientAdded;
 * Unregister reverses this and raises RtmpClientRemoved. A state change is relayed as
 * RtmpClientStateChanged, and a change to Offline also unregisters the client, so listeners see
 * the state change before the removal.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using VelneZa.Client;
using VelneZa.Client.Clients;
using GarmeNia.Concurrent;

namespace VelneZa
{
    [Export(typeof(IRtmpClientContainer))]
    internal class RtmpClientContainer : IRtmpClientContainer
    {
        /// <summary>
        /// Raised when an RtmpClient has changed state.
        /// </summary>
        public event EventHandler<Ozeki.VoIP.VoIPEventArgs<RTMPClient>> RtmpClientStateChanged;

        /// <summary>
        /// Raised when an RtmpClient has been registered.
        /// </summary>
        public event EventHandler<Ozeki.VoIP.VoIPEventArgs<RTMPClient>> RtmpClientAdded;

        /// <summary>
        /// Raised when an RtmpClient has been unregistered.
        /// </summary>
        public event EventHandler<Ozeki.VoIP.VoIPEventArgs<RTMPClient>> RtmpClientRemoved;

        private ConcurrentList<RTMPClient> _rtmpClients;

        public RtmpClientContainer()
        {
            _rtmpClients = new ConcurrentList<RTMPClient>();
        }
        
        public void Register(RTMPClient rtmpClient)
        {
            // Subscribing before the client is stored and announced means a state change raised
            // while RtmpClientAdded handlers run is still relayed.
            rtmpClient.ClientStateChanged += RtmpClientOnClientStateChanged;
            _rtmpClients.Add(rtmpClient);
            OnRtmpClientAdded(new Ozeki.VoIP.VoIPEventArgs<RTMPClient>(rtmpClient));
        }

        public void Unregister(RTMPClient rtmpClient)
        {
            rtmpClient.ClientStateChanged -= RtmpClientOnClientStateChanged;
            // RtmpClientRemoved is raised whether or not TryRemove found the client, so
            // unregistering the same client twice raises it twice.
            _rtmpClients.TryRemove(rtmpClient);
            OnRtmpClientRemoved(new Ozeki.VoIP.VoIPEventArgs<RTMPClient>(rtmpClient));
        }

        public void Kick(string remoteAddress)
        {
            // Only the first client with a matching remote address is kicked. If Close throws, the
            // exception is discarded and Unregister is skipped.
            var rtmpClient = _rtmpClients.FirstOrDefault(client => client.RemoteAddress == remoteAddress);
            if (rtmpClient == null)
                return;
            try
            {
                rtmpClient.Close();
                Unregister(rtmpClient);
            }
            catch { }
        }

        public IEnumerable<RTMPClient> GetRtmpClients()
        {
            // Returns the container's own list object rather than a snapshot.
            return _rtmpClients;
        }


        private void RtmpClientOnClientStateChanged(object sender, Ozeki.VoIP.VoIPEventArgs<ClientState> e)
        {
            var rtmpClient = (RTMPClient)sender;
            OnRtmpClientStateChanged(new Ozeki.VoIP.VoIPEventArgs<RTMPClient>(rtmpClient));
            // Unregistering after the state event has gone out means listeners receive
            // RtmpClientStateChanged and then RtmpClientRemoved for the same client.
            if (e.Item == ClientState.Offline)
            {
                Unregister(rtmpClient);
            }
        }

        private void OnRtmpClientStateChanged(Ozeki.VoIP.VoIPEventArgs<RTMPClient> e)
        {
            var handler = RtmpClientStateChanged;
            if (handler != null)
                handler(this, e);
        }

        private void OnRtmpClientAdded(Ozeki.VoIP.VoIPEventArgs<RTMPClient> e)
        {
            var handler = RtmpClientAdded;
            if (handler != null)
                handler(this, e);
        }

        private void OnRtmpClientRemoved(Ozeki.VoIP.VoIPEventArgs<RTMPClient> e)
        {
            var handler = RtmpClientRemoved;
            if (handler != null)
                handler(this, e);
        }
    }
}
