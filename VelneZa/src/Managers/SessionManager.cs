using System;
using System.Collections.Generic;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.PBX.Session;
using VelneZa.Client.Clients;
using VelneZa.Info;
using VelneZa.Info.Session;
using VelneZa.Session.Actions;
using VeltaBex.GartaTor;
using GarmeNia.ServiceLocator;
using GarmeNia.Util;

namespace VelneZa.Managers
{
    /// <summary>
    /// Session manager for javascript plugin
    /// </summary>
    class SessionManager
    {
        /// <summary>
        /// Constant value for HANGUP
        /// </summary>
        public const string Hangup = "HANGUP";

        /// <summary>
        /// Constant value for CLOSE WITH HANGUP
        /// </summary>
        public const string Closewithhangup = "CLOSEWITHHANGUP";

        /// <summary>
        /// Constant value for CLOSE
        /// </summary>
        public const string Close = "CLOSE";

        /// <summary>
        /// Constant value for HOLD
        /// </summary>
        public const string Hold = "HOLD";

        /// <summary>
        /// Constant value for UNHOLD
        /// </summary>
        public const string Unhold = "UNHOLD";

        /// <summary>
        /// Constant value for BLIND TRANSFER
        /// </summary>
        public const string Blindtransfer = "BLINDTRANSFER";

        /// <summary>
        /// Constant value for FORWARD
        /// </summary>
        public const string Forward = "FORWARD";

        /// <summary>
        /// Constant value for SEND DTMF
        /// </summary>
        public const string Senddtmf = "SENDDTMF";

        /// <summary>
        /// Call manager for PBX
        /// </summary>
        private ICallManager _callManager;

        /// <summary>
        /// Stream service
        /// </summary>
        private Ozeki.MediaGateway.Service.IStreamService _streamService;

        /// <summary>
        /// Container for clients
        /// </summary>
        private IRtmpClientContainer _rtmpClientContainer;

        /// <summary>
        /// Lock object for thread safety
        /// </summary>
        private object _lockObj;

        /// <summary>
        /// Dictionary containing session handlers by session ids
        /// </summary>
        private Dictionary<string, SessionAudioHandler> _sessionAudioHandlers;

        /// <summary>
        /// Constructor of SessionManager
        /// </summary>
        public SessionManager()
        {
            _callManager = ServiceLocator.GetService<ICallManager>();
            _callManager.SessionCreated += CallManagerSessionCreated;
            _callManager.SessionClosed += CallManagerSessionClosed;

            _rtmpClientContainer = ServiceLocator.GetService<IRtmpClientContainer>();
            _rtmpClientContainer.RtmpClientAdded += RtmpClientContainerOnRtmpClientAdded;
            _rtmpClientContainer.RtmpClientRemoved += RtmpClientContainerOnRtmpClientRemoved;

            _sessionAudioHandlers = new Dictionary<string, SessionAudioHandler>();

            _streamService = ServiceLocator.GetService<Ozeki.MediaGateway.Service.IStreamService>();

            _lockObj = new object();

            foreach (RTMPClient client in _rtmpClientContainer.GetRtmpClients())
            {
                client.SessionStateModificationRequestReceived += RtmpClientOnSessionStateModificationRequestReceived;
                client.StartListenRequestReceived += RtmpClientOnStartListenRequestReceived;
                client.SessionQueryRequestReceived += RtmpClientOnSessionQueryRequestReceived;
                client.CallSetupRequestReceived += RtmpClientOnCallSetupRequestReceived;
            }
        }

        /// <summary>
        /// Handler for the event when client requests to call set up 
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="voIPEventArgs">Tuple of caller and callee</param>
        private void RtmpClientOnCallSetupRequestReceived(object sender, VoIPEventArgs<Tuple<string, string>> voIPEventArgs)
        {
            // Item1 is the caller and Item2 the callee. Note that the format places the callee at
            // {0} and the caller at {1}.
            try
            {
                string caller = voIPEventArgs.Item.Item1;
                string callee = voIPEventArgs.Item.Item2;

                var engine = new GartaTorEngine(new CommandContext(null));
                // SecurityElement.Escape turns quotes, ampersands and angle brackets into XML
                // entities, so the numbers stay inside their attribute values in the batch.
                engine.RunBatch(string.Format
                    (@"<GartaTor>
	                                <CallSetup Callee=""{0}"" Caller=""{1}"" />
                                  </GartaTor>", System.Security.SecurityElement.Escape(callee), System.Security.SecurityElement.Escape(caller)));
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Handler for the event when client requests query for sessions
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="eventArgs">Eventargs to the event</param>
        private void RtmpClientOnSessionQueryRequestReceived(object sender, EventArgs eventArgs)
        {
            // Existing sessions are reported through the same SessionCreated message used for new
            // ones, so the client handles them alike. A failure partway stops the listing
            // silently.
            var client = sender as RTMPClient;
            if (client == null)
            {
                return;
            }

            try
            {
                IEnumerable<ISession> sessions = _callManager.ActiveSessions;

                foreach (ISession s in sessions)
                {
                    var info = new SessionInfo(s);
                    client.SessionCreated(info);
                }
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Handler for the event when an rtmp client requests stream for the remote user of a session
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="voIPEventArgs">Id of the session</param>
        private void RtmpClientOnStartListenRequestReceived(object sender, VoIPEventArgs<string> voIPEventArgs)
        {
            var client = sender as RTMPClient;
            if (!ClientAuthorized(client))
            {
                return;
            }

            // Only clients whose token allows session modification may listen.
            string streamName;
            string sessionId;
            try
            {
                lock (_lockObj)
                {
                    // One audio handler, and so one stream, per session id. Repeated listen
                    // requests for the same session get the existing stream name instead of a new
                    // stream.
                    if (_sessionAudioHandlers.ContainsKey(voIPEventArgs.Item))
                    {
                        streamName = _sessionAudioHandlers[voIPEventArgs.Item].StreamName;
                        sessionId = _sessionAudioHandlers[voIPEventArgs.Item].SessionId;
                    }
                    else
                    {
                        ISession session = _callManager.SessionContainer.GetSession(voIPEventArgs.Item);
                        // An unknown session id ends the request with no reply to the client.
                        if (session == null)
                        {
                            return;
                        }
                        var sessionAudioHandler = new SessionAudioHandler(_streamService, session);
                        // Keyed by SessionID, the same key CallManagerSessionClosed uses to
                        // dispose and remove the handler.
                        _sessionAudioHandlers.Add(session.SessionID, sessionAudioHandler);
                        streamName = sessionAudioHandler.CreateStream();
                        sessionId = sessionAudioHandler.SessionId;
                    }

                    // The reply is sent while the lock is held, so it cannot interleave with the
                    // session-closed cleanup for the same session.
                    client.StartListenRequestFullfilled(sessionId, streamName);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Handler for the event when an rtpm client is removed from client provider
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="voIPEventArgs">The removed client</param>
        private void RtmpClientContainerOnRtmpClientRemoved(object sender, VoIPEventArgs<RTMPClient> voIPEventArgs)
        {
            voIPEventArgs.Item.SessionStateModificationRequestReceived -= RtmpClientOnSessionStateModificationRequestReceived;
            voIPEventArgs.Item.StartListenRequestReceived -= RtmpClientOnStartListenRequestReceived;
            voIPEventArgs.Item.SessionQueryRequestReceived -= RtmpClientOnSessionQueryRequestReceived;
            voIPEventArgs.Item.CallSetupRequestReceived -= RtmpClientOnCallSetupRequestReceived;
        }

        /// <summary>
        /// Handler for the event when an rtmp client is added to client provider
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="voIPEventArgs">The added client</param>
        private void RtmpClientContainerOnRtmpClientAdded(object sender, VoIPEventArgs<RTMPClient> voIPEventArgs)
        {
            voIPEventArgs.Item.SessionStateModificationRequestReceived += RtmpClientOnSessionStateModificationRequestReceived;
            voIPEventArgs.Item.StartListenRequestReceived += RtmpClientOnStartListenRequestReceived;
            voIPEventArgs.Item.SessionQueryRequestReceived += RtmpClientOnSessionQueryRequestReceived;
            voIPEventArgs.Item.CallSetupRequestReceived += RtmpClientOnCallSetupRequestReceived;
        }

        /// <summary>
        /// Handler for the event when an rtpm client request a session state modification
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="sessionStateModificationInfo">Informations about the session modification</param>
        private void RtmpClientOnSessionStateModificationRequestReceived(object sender, SessionStateModificationInfo sessionStateModificationInfo)
        {
            var client = sender as RTMPClient;
            if (!ClientAuthorized(client))
            {
                return;
            }
            try
            {
                // Actions run under the same lock that guards the audio handlers.
                lock (_lockObj)
                {
                    foreach (ISession session in _callManager.ActiveSessions)
                    {
                        // Matching is by master session id, so the action is applied to every
                        // active session that shares it.
                        if (session.MasterSessionID != sessionStateModificationInfo.MasterSessionId)
                        {
                            continue;
                        }

                        Dictionary<string, object> dict = sessionStateModificationInfo.Action.GetProperties();
                        // Keys are tested in this fixed order and only the first match is applied.
                        // Transfer, forward and DTMF also need their extra keys; without them,
                        // nothing happens.
                        if (dict.ContainsKey(Hangup))
                        {
                            session.Close();
                        }
                        else if (dict.ContainsKey(Closewithhangup))
                        {
                            session.CloseWithHangUp();
                        }
                        else if (dict.ContainsKey(Close))
                        {
                            session.Close();
                        }
                        else if (dict.ContainsKey(Hold))
                        {
                            session.Hold();
                        }
                        else if (dict.ContainsKey(Unhold))
                        {
                            session.Unhold();
                        }
                        else if (dict.ContainsKey(Blindtransfer) && dict.ContainsKey(@"transferor") && dict.ContainsKey(@"phoneNumber"))
                        {
                            // If the transferor equals the session's caller ID, the caller side
                            // transfers; any other value selects the callee.
                            CallParty transferor = dict[@"transferor"].ToString() == session.CallerInfo.DialInfo.CallerID
                                                       ? CallParty.Caller
                                                       : CallParty.Callee;
                            session.BlindTransfer(transferor, dict[@"phoneNumber"].ToString());
                        }
                        else if (dict.ContainsKey(Forward) && dict.ContainsKey(@"phoneNumber"))
                        {
                            session.Forward(dict[@"phoneNumber"].ToString());
                        }
                        else if (dict.ContainsKey(Senddtmf) && dict.ContainsKey(@"key") && dict.ContainsKey(@"phoneNumber"))
                        {
                            int key;
                            // A key that does not parse as an integer sends nothing.
                            if (int.TryParse(dict[@"key"].ToString(), out key))
                            {
                                // The receiving side is chosen the same way as the transferor: a
                                // match with the caller ID selects the caller, otherwise the
                                // callee.
                                CallParty receiver = dict[@"phoneNumber"].ToString() == session.CallerInfo.DialInfo.CallerID
                                                         ? CallParty.Caller
                                                         : CallParty.Callee;
                                session.SendDTMF(key, receiver);
                            }
                        }
                    }
                }
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Check for authorization of an rtmp client for modification of session states
        /// </summary>
        /// <param name="client">Rtmp client to be checked</param>
        /// <returns>True if client is authorized, false otherwise</returns>
        private bool ClientAuthorized(RTMPClient client)
        {
            if (client != null)
            {
                // A missing security token counts as unauthorized. The client is told why before
                // the request is refused.
                if (client.SecurityToken == null || !client.SecurityToken.AllowSessionModification)
                {
                    client.ErrorOccured(new ErrorInfo(@"Authorization failed: This client is not authorized to modify session states."));
                    return false;    
                }
            }
            return true;
        }

        /// <summary>
        /// Handler for the event when a session was closed
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Informations about the closed session</param>
        private void CallManagerSessionClosed(object sender, VoIPEventArgs<ISession> e)
        {
            // The handler is disposed and removed under the lock, so a concurrent listen request
            // cannot receive a stream that is being torn down.
            lock (_lockObj)
            {
                if (_sessionAudioHandlers.ContainsKey(e.Item.SessionID))
                {
                    _sessionAudioHandlers[e.Item.SessionID].Dispose();
                    _sessionAudioHandlers.Remove(e.Item.SessionID);
                }
            }
            // The broadcast runs through ThreadUtil.Invoke, outside the lock. Clients are told the
            // master session id, while the handler cleanup used the session id.
            ThreadUtil.Invoke(() =>
            {
                foreach (RTMPClient c in _rtmpClientContainer.GetRtmpClients())
                {
                    c.SessionClosed(e.Item.MasterSessionID);
                }
            }, 30);

        }

        /// <summary>
        /// Handler for the event when a session was created
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Informations about the created session</param>
        private void CallManagerSessionCreated(object sender, VoIPEventArgs<ISession> e)
        {
            // Subscribes before announcing the session, so state changes raised after the
            // announcement are forwarded to clients.
            e.Item.SessionStateChanged += SessionStateChanged;
            // One SessionInfo is built and shared by all clients.
            var info = new SessionInfo(e.Item);
            foreach (RTMPClient c in _rtmpClientContainer.GetRtmpClients())
            {
                c.SessionCreated(info);
            }
        }

        /// <summary>
        /// Handler for the evet when a session state has changed
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Informations about the state change</param>
        private void SessionStateChanged(object sender, SessionStateChangeEventArgs e)
        {
            // States are sent as enum name text, previous state first.
            var session = sender as ISession;
            if (session == null)
            {
                return;
            }
            foreach (RTMPClient c in _rtmpClientContainer.GetRtmpClients())
            {
                c.SessionStateChanged(session.MasterSessionID, e.PreviousSessionState.ToString(), e.SessionState.ToString());
            }
        }


    }
}
