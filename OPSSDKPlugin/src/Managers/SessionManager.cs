/*
 * Publishes PBX session lifecycle to every OPS client and answers per-client session queries and
 * call setup. On creation it subscribes to the session's state changes and broadcasts a snapshot,
 * each state change broadcasts a fresh snapshot, and on close it unsubscribes and broadcasts a
 * last one. A client asking for active sessions gets one snapshot per active session. A call setup
 * request runs a GartaTor batch with a CallSetup command. Failures while broadcasting are reported
 * through BroadcastError, and failures while serving a request through RespondError.
 */
using System;
using System.Linq;
using System.Security;
using OPSSDKCommon.Model.Call;
using OPSSDKCommon.Model.Session;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.PBX.Session;
using VeltaBex.CallHistory;
using VeltaBex.GartaTor;
using GarmeNia.ServiceLocator;

namespace OPSSDKPlugin.Managers
{
    internal class SessionManager : BaseOpsSdkManager
    {
        private const string LoggerName = "SessionManager";
        private ICallManager _callManager;

        public SessionManager()
            : base(LoggerName)
        {
            _callManager = ServiceLocator.GetService<ICallManager>();
            _callManager.SessionCreated += CallManagerOnSessionCreated;
            _callManager.SessionClosed += CallManagerOnSessionClosed;
        }

        private void CallManagerOnSessionClosed(object sender, VoIPEventArgs<ISession> voIPEventArgs)
        {
            try
            {
                // Detaching comes first, so the handler is removed even if building the snapshot
                // throws.
                voIPEventArgs.Item.SessionStateChanged -= ItemOnSessionStateChanged;
                SessionInfo sessionInfo = CreateSessionInfo(voIPEventArgs.Item);
                Broadcast((client) => client.OnSessionClosed(sessionInfo));
            }
            catch (Exception e)
            {
                BroadcastError("Session closed", e.Message);
            }
        }

        private void CallManagerOnSessionCreated(object sender, VoIPEventArgs<ISession> voIPEventArgs)
        {
            try
            {
                // Attaching comes first, so later state changes are broadcast even if the creation
                // snapshot fails.
                voIPEventArgs.Item.SessionStateChanged += ItemOnSessionStateChanged;
                SessionInfo sessionInfo = CreateSessionInfo(voIPEventArgs.Item);
                Broadcast((client) => client.OnSessionCreated(sessionInfo));
            }
            catch (Exception e)
            {
                BroadcastError("Session created", e.Message);
            }
        }

        protected override void OpsClientAdded(OPSClient client)
        {
            client.GetActiveSessionsRequest += ClientOnGetActiveSessionsRequest;
            client.SetupCallRequest += ClientOnSetupCallRequest;
        }

        protected override void OpsClientRemoved(OPSClient client)
        {
            client.GetActiveSessionsRequest -= ClientOnGetActiveSessionsRequest;
            client.SetupCallRequest -= ClientOnSetupCallRequest;
        }

        private void ItemOnSessionStateChanged(object sender, SessionStateChangeEventArgs sessionStateChangeEventArgs)
        {
            ISession session = sender as ISession;

            if (session == null)
            {
                return;
            }

            try
            {
                var sessionInfo = CreateSessionInfo(session);
                Broadcast((client) => client.OnSessionStateChanged(sessionInfo));
            }
            catch (Exception e)
            {
                BroadcastError("Session state changed", e.Message);
            }
        }

        private void ClientOnSetupCallRequest(object sender, CallSetupRequest callSetupRequest)
        {
            try
            {
                // Both numbers are XML-escaped because they are put straight into an GartaTor
                // attribute, and a quote or angle bracket would otherwise break the markup.
                string caller = SecurityElement.Escape(callSetupRequest.Caller);
                string callee = SecurityElement.Escape(callSetupRequest.Calle);

                var gartatorEngine = new GartaTorEngine(new CommandContext(null, null));
                // Placeholder {0} takes the callee and {1} the caller.
                gartatorEngine.RunBatch(string.Format(@"<GartaTor>s
	                                <CallSetup Callee=""{0}"" Caller=""{1}"" />
                                  </GartaTor>", callee, caller));
            }
            catch (Exception ex)
            {
                RespondError("Call setup request", ex.Message);
            }
        }

        private void ClientOnGetActiveSessionsRequest(object sender, EventArgs eventArgs)
        {
            OPSClient client = sender as OPSClient;

            if (client == null)
            {
                return;
            }

            try
            {
                // One failing snapshot aborts the whole reply and reports the error instead.
                var sessionInfos = _callManager.ActiveSessions.Select(CreateSessionInfo).ToList();
                client.OnActiveSessionsResponse(new SessionInfos(sessionInfos));
            }
            catch (Exception e)
            {
                RespondError("Active session query request", e.Message);
            }
        }

        private SessionInfo CreateSessionInfo(ISession session)
        {
            // Reads the owner, dial info and call ids of both parties; a null there throws, and
            // each caller's catch reports it.
            return new SessionInfo(
                session.SessionID,
                session.SessionState,
                session.CallerInfo.Owner.ExtensionID,
                session.CalleeInfo.Owner.ExtensionID,
                session.CallerInfo.DialInfo.CallerID,
                session.CalleeInfo.DialInfo.Dialed,
                session.CallerInfo.CallID,
                session.CalleeInfo.CallID,
                session.StartTime,
                session.GetDirection(),
                session.RingDuration,
                session.TalkDuration,
                session.StateDuration);
        }
    }
}
