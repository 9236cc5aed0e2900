/*
 * Bridges one OPS client's media and call-control requests to PBX sessions. An audio or video
 * connect request creates a handler for an active session, stored under the client's channel id.
 * Media packets from the client then go to the handler for their channel. A handler is removed and
 * disposed on a disconnect request for its channel or when its session ends. Close disposes all
 * handlers and detaches from the client's events. Session action requests look up the session by
 * id and call the matching operation on it.
 */
using System.Collections.Concurrent;
using System.Linq;
using OPSSDKCommon.Model;
using OPSSDKCommon.Model.Call;
using OPSSDKCommon.Model.Session;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.PBX.Session;
using GarmeNia.ServiceLocator;
using CallParty = OPSSDKCommon.Model.Call.CallParty;

namespace OPSSDKPlugin.Managers
{
    internal class OpsClientSessionMediaManager
    {
        private OPSClient _opsClient;
        /// <summary>
        /// Channel id to its handler; at most one handler per channel.
        /// </summary>
        private ConcurrentDictionary<int, IThirdPartyMediaHandler> _mediaHandlers;
        private ICallManager _callManager;

        public OpsClientSessionMediaManager(OPSClient opsClient)
        {
            _opsClient = opsClient;
            _mediaHandlers = new ConcurrentDictionary<int, IThirdPartyMediaHandler>();
            _callManager = ServiceLocator.GetService<ICallManager>();
            // Subscribing in the constructor makes the manager live as soon as it is created;
            // Close undoes this.
            SubscribeClientEvents();
        }

        private void SubscribeClientEvents()
        {
            _opsClient.MediaDataReceived += opsClient_MediaDataReceived;
            _opsClient.SessionAudioConnectRequest += opsClient_SessionAudioConnectRequest;
            _opsClient.SessionVideoConnectRequest += opsClient_SessionVideoConnectRequest;
            _opsClient.MediaDisconnectRequest += opsClient_MediaDisconnectRequest;
            _opsClient.SessionStateModificationRequest += opsClient_SessionStateModificationRequest;
        }

        private void UnsubscribeClientEvents()
        {
            _opsClient.MediaDataReceived -= opsClient_MediaDataReceived;
            _opsClient.SessionAudioConnectRequest -= opsClient_SessionAudioConnectRequest;
            _opsClient.SessionVideoConnectRequest -= opsClient_SessionVideoConnectRequest;
            _opsClient.MediaDisconnectRequest -= opsClient_MediaDisconnectRequest;
            _opsClient.SessionStateModificationRequest -= opsClient_SessionStateModificationRequest;
        }

        private void opsClient_SessionStateModificationRequest(object sender, SessionActionInfo e)
        {
            ISession session = _callManager.SessionContainer.GetSession(e.SessionId);

            if (session == null)
            {
                // Requests for an unknown session id are ignored without a reply.
                return;
            }

            switch (e.SessionAction)
            {
                case SessionAction.Close:
                    session.Close();
                    break;
                case SessionAction.Hold:
                    session.Hold();
                    break;
                case SessionAction.UnHold:
                    session.Unhold();
                    break;
                case SessionAction.AttendedTransfer:
                    session.AttendedTransfer(e.ExtraParam);
                    break;
                case SessionAction.BlindTransfer:
                    // The enum cast converts by numeric value between the SDK and PBX CallParty
                    // types.
                    session.BlindTransfer((Ozeki.VoIP.PBX.Session.CallParty)e.CallParty, e.ExtraParam);
                    break;
                case SessionAction.Forward:
                    session.Forward(e.ExtraParam);
                    break;
                case SessionAction.SendDtmf:
                    int dtmfNum;

                    // ExtraParam must parse as an integer; for example, "5" sends 5, while "#" or
                    // an empty string sends nothing.
                    if (!int.TryParse(e.ExtraParam, out dtmfNum))
                    {
                        break;
                    }

                    switch (e.CallParty)
                    {
                        case CallParty.Caller:
                            session.SendDTMF(dtmfNum, Ozeki.VoIP.PBX.Session.CallParty.Caller);
                            break;
                        case CallParty.Callee:
                            session.SendDTMF(dtmfNum, Ozeki.VoIP.PBX.Session.CallParty.Callee);
                            break;
                        // Any other party value sends the tone to both sides.
                        default:
                            session.SendDTMF(dtmfNum, Ozeki.VoIP.PBX.Session.CallParty.Caller);
                            session.SendDTMF(dtmfNum, Ozeki.VoIP.PBX.Session.CallParty.Callee);
                            break;
                    }

                    break;
                case SessionAction.Hangup:
                    session.CloseWithHangUp();
                    break;
            }
        }

        private void opsClient_MediaDataReceived(object sender, MediaPacketEventArgs e)
        {
            IThirdPartyMediaHandler handler;

            // Packets for channels with no handler are dropped.
            if (_mediaHandlers.TryGetValue(e.ChannelId, out handler))
            {
                handler.OnMediaPacketReceived(e.CodecType, e.Data);
            }
        }

        private void opsClient_MediaDisconnectRequest(object sender, MediaDisconnectedEventArgs e)
        {
            IThirdPartyMediaHandler mediaHandler;

            if (_mediaHandlers.TryRemove(e.ChannelId, out mediaHandler))
            {
                mediaHandler.Dispose();
            }
        }

        private void opsClient_SessionAudioConnectRequest(object sender, SessionMediaConnectedEventArgs e)
        {
            var session = _callManager.ActiveSessions.FirstOrDefault(s => s.SessionID == e.SessionId);
            if (session == null)
            {
                return;
            }

            var handler = new Ops3rdPartyAudioHandler(
                _opsClient, e.ChannelId, session, e.CallParty, e.MediaDirection);

            // The session event is subscribed only when the handler was stored; with a channel id
            // already in use, the new handler is not stored.
            if (_mediaHandlers.TryAdd(e.ChannelId, handler))
            {
                session.SessionStateChanged += SessionStateChanged;
            }
        }

        private void opsClient_SessionVideoConnectRequest(object sender, SessionMediaConnectedEventArgs e)
        {
            var session = _callManager.ActiveSessions.FirstOrDefault(s => s.SessionID == e.SessionId);
            if (session == null)
            {
                return;
            }

            var handler = new Ops3rdPartyVideoHandler(
                _opsClient, e.ChannelId, session, e.CallParty, e.MediaDirection);

            if (_mediaHandlers.TryAdd(e.ChannelId, handler))
            {
                session.SessionStateChanged += SessionStateChanged;
            }
        }

        private void SessionStateChanged(object sender, SessionStateChangeEventArgs e)
        {
            // Each run removes at most one handler for the session. Every stored handler added its
            // own subscription, so a session with both audio and video gets one run per handler.
            if (e.SessionState.IsSessionEnded())
            {
                var sessionId = ((ISession)sender).SessionID;
                var mediaHandler = _mediaHandlers.Values.FirstOrDefault(handler => handler.SessionId == sessionId);

                if (mediaHandler != null)
                {
                    // TryRemove guards against a disconnect request that removed the same channel
                    // first.
                    if (_mediaHandlers.TryRemove(mediaHandler.ChannelId, out mediaHandler))
                    {
                        mediaHandler.Dispose();
                    }
                }
            }
        }

        public void Close()
        {
            foreach (var handler in _mediaHandlers.Values)
            {
                // An exception from one handler does not stop the others from being disposed.
                try { handler.Dispose(); } catch { }
            }

            UnsubscribeClientEvents();
        }
    }
}
