/*
 * Keeps RTMP clients informed of each other's state and keeps the PBX extension list in step with
 * the registered clients. When a client is added, every other client is told about it, the new
 * client is told about every other client, and then it is added as an extension. On removal, the
 * departing client is again sent the others' states before its extension is removed.
 */
using System.Linq;
using VelneZa.Client;
using VelneZa.Client.Clients;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP.PBX.Services;

namespace VelneZa.Managers
{
    internal class WebAPIClientManager
    {
        private IExtensionContainer extensionContainer;
        private IRtmpClientContainer rtmpClientContainer;

        public WebAPIClientManager()
        {
            extensionContainer = ServiceLocator.GetService<IExtensionContainer>();
            rtmpClientContainer = ServiceLocator.GetService<IRtmpClientContainer>();
            rtmpClientContainer.RtmpClientStateChanged += RtmpClientContainerOnRtmpClientStateChanged;
            rtmpClientContainer.RtmpClientAdded += RtmpClientContainerOnRtmpClientAdded;
            rtmpClientContainer.RtmpClientRemoved += RtmpClientContainerOnRtmpClientRemoved;
        }

        private void RtmpClientContainerOnRtmpClientRemoved(object sender, Ozeki.VoIP.VoIPEventArgs<RTMPClient> e)
        {
            NotifyClientStatus(e.Item);
            extensionContainer.TryRemoveExtension(e.Item);
        }

        private void RtmpClientContainerOnRtmpClientAdded(object sender, Ozeki.VoIP.VoIPEventArgs<RTMPClient> e)
        {
            NotifyClientStatusChanged(e.Item);
            NotifyClientStatus(e.Item);
            extensionContainer.TryAddExtension(e.Item);
        }

        private void RtmpClientContainerOnRtmpClientStateChanged(object sender, Ozeki.VoIP.VoIPEventArgs<RTMPClient> e)
        {
            NotifyClientStatusChanged(e.Item);
        }

        /// <summary>
        /// Tells every client except the given one about that client's state.
        /// </summary>
        private void NotifyClientStatusChanged(RTMPClient client)
        {
            foreach (var rtmpClient in rtmpClientContainer.GetRtmpClients().Where(rtmpClient => client != rtmpClient))
            {
                rtmpClient.NotifyClientStateChanged(client);
            }
        }

        /// <summary>
        /// Works in the opposite direction: the given client receives the state of each other
        /// client.
        /// </summary>
        private void NotifyClientStatus(RTMPClient rtmpClient)
        {
            foreach (var client in rtmpClientContainer.GetRtmpClients().Where(client => rtmpClient != client))
            {
                rtmpClient.NotifyClientStateChanged(client);
            }
        }
    }
}
