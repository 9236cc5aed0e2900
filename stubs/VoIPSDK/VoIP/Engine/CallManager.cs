// Stand-in for the maker's SIP/media engine (VoIPSDK): the in-memory call manager. It routes a call by asking
// the dial plan provider for a destination and the extension status checker whether it can be called, then
// hands a new leg to the destination extension (IExtension.OnCalled), keeps the session and its events, and
// re-routes on busy / not found / no answer / transfer with the matching RoutingState.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.CallManager;
using Ozeki.VoIP.PBX.Dialplan;
using Ozeki.VoIP.PBX.Extensions;
using Ozeki.VoIP.PBX.Extensions.SIP;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.PBX.Session;
using Ozeki.VoIP.SIP;

namespace Ozeki.VoIP.Engine
{
    internal class CallManager : ICallManager, ICallManagerExtensions, ISessionContainer
    {
        const int MaxRoutingSteps = 10;
        readonly ExtensionContainer extensions;
        readonly object sync = new object();
        readonly List<CallSession> sessions = new List<CallSession>();
        readonly Dictionary<string, List<Destination>> history = new Dictionary<string, List<Destination>>();
        readonly Dictionary<string, DialInfo> initialDialInfo = new Dictionary<string, DialInfo>();
        readonly Dictionary<CallSession, Timer> ringTimers = new Dictionary<CallSession, Timer>();

        public CallManager(ExtensionContainer extensions)
        {
            this.extensions = extensions;
            SessionMode = SessionMode.Proxy;
            DefaultRingTime = 90;
        }

        /// <summary>Raised for a leg that rings at a SIP extension or line; the SIP layer sends the INVITE.</summary>
        internal event EventHandler<VoIPEventArgs<IPBXCall>> SIPCallRequested;

        #region ICallManager, ICallManagerExtensions, ISessionContainer

        public SessionMode SessionMode { get; set; }
        public int DefaultRingTime { get; set; }
        public IDialplanProvider DialplanProvider { get; set; }
        public ISessionContainer SessionContainer { get { return this; } }
        public ICallFilter CallFilter { get; set; }
        public IExtensionStatusChecker ExtensionStatusChecker { get; set; }
        public ITransferFilter TransferFilter { get; set; }
        public event EventHandler<VoIPEventArgs<ISession>> SessionCreated;
        public event EventHandler<VoIPEventArgs<ISession>> SessionClosed;

        public IEnumerable<ISession> ActiveSessions { get { lock (sync) return sessions.Cast<ISession>().ToList(); } }

        public void RouteCall(IBaseCall caller) { Route(caller as ServerCall, null, RoutingState.Initial, null, null, null, 0); }
        public void RouteCall(ISessionCall caller) { Route(caller as ServerCall, null, RoutingState.Initial, null, null, null, 0); }
        public void RouteCall(IBaseCall caller, Destination destination) { Route(caller as ServerCall, destination, RoutingState.Initial, null, null, null, 0); }

        public void RouteSessionCall(IBaseCall caller, string masterSessionID, string parentSessionID, string sessionId)
        {
            Route(caller as ServerCall, null, RoutingState.Initial, null, new[] { sessionId, masterSessionID, parentSessionID }, null, 0);
        }

        public List<Destination> GetRoutingHistory(string callID)
        {
            lock (sync)
            {
                List<Destination> list;
                return history.TryGetValue(callID ?? "", out list) ? new List<Destination>(list) : new List<Destination>();
            }
        }

        public IBaseCall GetOtherCall(IBaseCall call)
        {
            var s = Find(call);
            return s == null ? null : s.Other(s.Caller.CallID == call.CallID ? s.Caller : s.Callee);
        }

        public ISession GetSession(IBaseCall call) { return Find(call); }

        public ISession GetSession(string sessionID) { lock (sync) return sessions.FirstOrDefault(s => s.SessionID == sessionID); }

        public IEnumerable<ISession> GetSessionsByExtension(string extensionID)
        {
            lock (sync) return sessions.Where(s => s.Caller.Owner.ExtensionID == extensionID || s.Callee.Owner.ExtensionID == extensionID).Cast<ISession>().ToList();
        }

        public IEnumerable<ISession> GetSessionsByCallID(string callId)
        {
            lock (sync) return sessions.Where(s => s.Caller.CallID == callId || s.Callee.CallID == callId).Cast<ISession>().ToList();
        }

        public IEnumerable<ISession> GetSessions(string callerExtID, SIPAddress callerID, string calleeExtID, SIPAddress dialedNumber)
        {
            lock (sync)
                return sessions.Where(s => s.Caller.Owner.ExtensionID == callerExtID && s.Callee.Owner.ExtensionID == calleeExtID
                    && (callerID == null || s.Caller.DialInfo.CallerID == callerID.UserName)
                    && (dialedNumber == null || s.Callee.DialInfo.Dialed == dialedNumber.UserName)).Cast<ISession>().ToList();
        }

        #endregion

        CallSession Find(IBaseCall call)
        {
            if (call == null) return null;
            lock (sync) return sessions.FirstOrDefault(s => s.Caller.CallID == call.CallID || s.Callee.CallID == call.CallID);
        }

        internal ServerCall CreateCall(IExtensionBase owner, DialParameters dialParams)
        {
            var call = new ServerCall(this, owner, dialParams.DialInfo, dialParams.MediaTypes, false);
            if (dialParams.CallType.HasValue) call.CallType = dialParams.CallType.Value;
            return call;
        }

        /// <summary>
        /// One routing step: dial plan (unless a destination is given), status check, then the destination
        /// extension gets a new incoming leg. ids = { sessionId, masterId, parentId } or null.
        /// </summary>
        void Route(ServerCall caller, Destination given, RoutingState state, Destination prev, string[] ids, ServerCall transferee, int step, int errorCode = 0)
        {
            if (caller == null || caller.CallState.IsCallEnded()) return;
            DialInfo initial;
            lock (sync)
            {
                if (!initialDialInfo.TryGetValue(caller.CallID, out initial)) initialDialInfo[caller.CallID] = initial = caller.DialInfo;
            }
            var routeInfo = new RouteInfo
            {
                SourceExtension = caller.Owner,
                DialInfo = caller.DialInfo,
                SourceInitialDialInfo = initial,
                DialedDestination = new Destination(caller.DialInfo.Dialed),
                PrevDialedDestination = prev,
                State = state,
                SessionIds = new SessionIds(ids != null && ids[0] != null ? ids[0] : "session-" + Guid.NewGuid().ToString("N")),
                Transferee = transferee
            };
            if (ids != null) { routeInfo.SessionIds.MasterSessionId = ids[1]; routeInfo.SessionIds.ParentSessionId = ids[2]; }

            var filter = CallFilter;
            if (filter != null && state == RoutingState.Initial && ids == null && transferee == null && step == 0
                && !filter.IsCallAllowed(caller, ActiveSessions.Count()))
            {
                EndUnrouted(caller, state, "503 Service Unavailable");
                return;
            }

            var provider = DialplanProvider;
            IDialplanResult result = given ?? (provider != null ? provider.GetDestination(routeInfo) : new Destination(caller.DialInfo.Dialed));
            var dest = result as Destination;
            if (dest == null || string.IsNullOrEmpty(dest.ExtensionID))
            {
                EndUnrouted(caller, state, result is RejectDestination ? "603 Declined" : errorCode > 0 ? errorCode + (state == RoutingState.Busy ? " Busy" : " Not Found") : "404 Not Found");
                return;
            }
            lock (sync)
            {
                List<Destination> list;
                if (!history.TryGetValue(caller.CallID, out list)) history[caller.CallID] = list = new List<Destination>();
                list.Add(dest);
            }
            routeInfo.DialedDestination = dest;

            var checker = ExtensionStatusChecker;
            var status = checker != null ? checker.CheckStatus(routeInfo)
                : new ExtensionStatusResult(extensions.GetExtension(dest.ExtensionID) == null ? ExtensionStatus.NotFound : ExtensionStatus.OK);
            var target = extensions.GetExtension(dest.ExtensionID);
            if (status.Status == ExtensionStatus.OK && target == null) status = new ExtensionStatusResult(ExtensionStatus.NotFound);
            if (status.Status != ExtensionStatus.OK)
            {
                Reroute(caller, status.Status == ExtensionStatus.Busy ? RoutingState.Busy : RoutingState.NotFound, dest, ids, step, status.ErrorCode);
                return;
            }

            var calleeDial = dest.DialInfo ?? new DialInfo(dest.ExtensionID, caller.DialInfo.CallerID) { CallerDisplay = caller.DialInfo.CallerDisplay };
            var callee = new ServerCall(this, target, calleeDial, caller.SupportedMediaTypes, true) { CallType = caller.CallType };
            var mode = provider != null ? provider.GetSessionMode(caller, callee, SessionMode) : SessionMode;
            var session = new CallSession(this, caller, callee, ids != null ? ids[0] : routeInfo.SessionIds.SessionId,
                ids != null ? ids[1] : null, ids != null ? ids[2] : null, mode);
            caller.Session = callee.Session = session;
            lock (sync) sessions.Add(session);
            var created = SessionCreated;
            if (created != null) created(this, new VoIPEventArgs<ISession>(session));

            int ringTime = dest.RingTime > 0 ? dest.RingTime : DefaultRingTime;
            if (ringTime > 0 && ringTime < int.MaxValue / 1000)
            {
                var timer = new Timer(_ => RingTimeout(session, dest, ids, step), null, ringTime * 1000, Timeout.Infinite);
                lock (sync) ringTimers[session] = timer;
            }

            var callParams = new IncomingCallParams
            {
                SourceExtension = caller.Owner,
                PrevDestination = prev,
                IsTransferredCall = state == RoutingState.Transfer,
                SessionIds = new SessionIds(session.SessionID) { MasterSessionId = session.MasterSessionID, ParentSessionId = session.ParentSessionID },
            };
            foreach (var p in dest.AdditionalParameters) callParams.AdditionalParameters[p.Key] = p.Value;

            EngineLog.Extension(caller.Owner, 1001, "Call " + caller.CallID + " to " + caller.DialInfo.Dialed + " routed to " + dest.ExtensionID + " (" + state + ")");
            EngineLog.Extension(target, 1002, "Incoming call " + callee.CallID + " from " + caller.DialInfo.CallerID);
            var extension = target as IExtension;
            if (extension != null)
            {
                extension.OnCalled(callee, callParams);
                // A leg at an extension of the PBX itself has its media connected at once, so the extension
                // can attach its media before it answers (or answer only once its media is ready).
                if (callee.CallState == CallState.Setup) callee.SetState(CallState.Connected);
            }
            else
            {
                var sip = SIPCallRequested;
                if (sip != null) sip(this, new VoIPEventArgs<IPBXCall>(callee));
            }
            // The legs ring after the callee's owner has had the call, so handlers it attached in
            // OnCalled see Ringing; a call answered or ended meanwhile does not ring.
            if (callee.CallState == CallState.Setup || callee.CallState == CallState.Connected)
            {
                caller.SetState(CallState.Ringing);
                callee.SetState(CallState.Ringing);
            }
        }

        void Reroute(ServerCall caller, RoutingState state, Destination prev, string[] ids, int step, int errorCode)
        {
            int tried;
            lock (sync) { List<Destination> list; tried = history.TryGetValue(caller.CallID, out list) ? list.Count : 0; }
            if (DialplanProvider == null || step + 1 >= MaxRoutingSteps || tried >= MaxRoutingSteps)
            {
                EndUnrouted(caller, state, errorCode + (state == RoutingState.Busy ? " Busy" : " Not Found"));
                return;
            }
            Route(caller, null, state, prev, ids, null, step + 1, errorCode);
        }

        /// <summary>No (further) destination: the calling leg ends with the state that matches why.</summary>
        static void EndUnrouted(ServerCall caller, RoutingState state, string reason)
        {
            var end = state == RoutingState.Busy ? CallState.Busy
                : state == RoutingState.NoAnswer ? CallState.CallCanceled
                : reason.StartsWith("603") ? CallState.Rejected : CallState.CallFailed;
            caller.SetState(end, reason);
            EngineLog.Extension(caller.Owner, 1003, "Call " + caller.CallID + " to " + caller.DialInfo.Dialed + " not routed: " + reason);
        }

        void RingTimeout(CallSession session, Destination dest, string[] ids, int step)
        {
            if (!session.Callee.CallState.IsRinging()) return;
            Finish(session, SessionState.Canceled, null, CallState.CallCanceled, 408, "No answer");
            Reroute(session.Caller, RoutingState.NoAnswer, dest, ids, step, 480);
        }

        void StopRingTimer(CallSession session)
        {
            Timer timer;
            lock (sync) { if (ringTimers.TryGetValue(session, out timer)) ringTimers.Remove(session); }
            if (timer != null) timer.Dispose();
        }

        /// <summary>Ends a session: legs get their end states (null: leave), the session its end state, then SessionClosed.</summary>
        void Finish(CallSession session, SessionState sessionEnd, CallState? callerEnd, CallState? calleeEnd, int statusCode = 0, string reason = null)
        {
            StopRingTimer(session);
            bool removed;
            lock (sync) removed = sessions.Remove(session);
            if (callerEnd.HasValue) session.Caller.SetState(callerEnd.Value, reason);
            if (calleeEnd.HasValue) session.Callee.SetState(calleeEnd.Value, reason);
            session.SetState(sessionEnd, statusCode, reason);
            if (session.Caller.Session == session) session.Caller.Session = null;
            if (session.Callee.Session == session) session.Callee.Session = null;
            if (!removed) return;
            EngineLog.Session(session, 1004, "Session closed: " + sessionEnd + (reason == null ? "" : " (" + reason + ")"));
            var closed = SessionClosed;
            if (closed != null) closed(this, new VoIPEventArgs<ISession>(session));
        }

        #region Actions on legs and sessions

        internal void Answered(ServerCall callee)
        {
            var session = callee.Session;
            if (session == null || session.Callee != callee) return;
            StopRingTimer(session);
            callee.SetState(CallState.Answered);
            session.Caller.SetState(CallState.Answered);
            session.Caller.SetState(CallState.Connected);
            callee.SetState(CallState.InCall);
            session.Caller.SetState(CallState.InCall);
            session.SetState(SessionState.InCall);
            // A leg answered by an extension of the PBX itself goes on into its conference state.
            if (callee.Owner is IExtension) callee.SetState(CallState.InConference);
        }

        internal void Rejected(ServerCall callee)
        {
            var session = callee.Session;
            if (session == null || session.Callee != callee) { if (session == null) callee.SetState(CallState.Rejected); return; }
            Finish(session, SessionState.Busy, null, CallState.Rejected, 486, "Busy Here");
            Reroute(session.Caller, RoutingState.Busy, new Destination(callee.Owner.ExtensionID), null, 0, 486);
        }

        internal void HungUp(ServerCall leg)
        {
            var session = leg.Session;
            if (session == null) { leg.SetState(CallState.Completed); return; }
            bool ringing = session.Callee.CallState.IsRinging();
            if (ringing && leg == session.Caller)
                Finish(session, SessionState.CALLER_CANCELED, CallState.CallCanceled, CallState.CallCanceled, 487, "Request Terminated");
            else if (ringing)
                Rejected(leg);
            else
                Finish(session, leg == session.Caller ? SessionState.ByeSent : SessionState.ByeReceived, CallState.Completed, CallState.Completed);
        }

        internal void CloseSession(CallSession session, bool hangUp)
        {
            if (hangUp) { HungUp(session.Caller); return; }
            Finish(session, SessionState.Completed, CallState.Completed, CallState.Completed);
        }

        /// <summary>A ringing leg sends its caller on to another number; the caller is routed again.</summary>
        internal void Forward(ServerCall callee, string target)
        {
            var session = callee.Session;
            if (session == null || !callee.IsIncoming || string.IsNullOrEmpty(target)) return;
            Finish(session, SessionState.Transferred, null, CallState.Transfered);
            var caller = session.Caller;
            Route(Redial(caller, target), null, RoutingState.Transfer, new Destination(callee.Owner.ExtensionID), null, null, 0);
        }

        /// <summary>The transferor's partner is routed to the target as a new call (Initial, with the transferee given);
        /// the transferor leaves the call.</summary>
        internal void BlindTransfer(ServerCall transferor, string target)
        {
            var session = transferor == null ? null : transferor.Session;
            if (session == null || string.IsNullOrEmpty(target)) { if (transferor != null) transferor.RaiseTransferState(TransferState.Failed); return; }
            var transferee = session.Other(transferor);
            var filter = TransferFilter;
            if (filter != null && !filter.IsBlindTransferAllowed(session, new SessionBlindTransferEventArgs(transferor, transferee, target)))
            {
                transferor.RaiseTransferState(TransferState.Failed);
                return;
            }
            session.SetState(SessionState.Transferring);
            Finish(session, SessionState.Transferred, transferor == session.Caller ? CallState.Transfered : (CallState?)null,
                transferor == session.Callee ? CallState.Transfered : (CallState?)null);
            transferor.RaiseTransferState(TransferState.Success);
            Route(Redial(transferee, target), null, RoutingState.Initial, new Destination(transferor.Owner.ExtensionID), null, transferee, 0);
        }

        /// <summary>The transferor's partner and the target leg's partner are joined in a new session; both transferor legs end.</summary>
        internal void AttendedTransfer(ServerCall transferor, ServerCall targetLeg)
        {
            var transferorSession = transferor.Session;
            var targetSession = targetLeg.Session;
            if (transferorSession == null || targetSession == null || transferorSession == targetSession) { transferor.RaiseTransferState(TransferState.Failed); return; }
            var transferee = transferorSession.Other(transferor);
            var target = targetSession.Other(targetLeg);
            var filter = TransferFilter;
            if (filter != null && !filter.IsAttendedTransferAllowed(transferorSession, new SessionAttendedTransferEventArgs(transferor, transferee, target)))
            {
                transferor.RaiseTransferState(TransferState.Failed);
                return;
            }
            var joined = new CallSession(this, transferee, target, null, transferorSession.MasterSessionID, transferorSession.SessionID, transferorSession.Mode)
            { TransferredSessionID = transferorSession.SessionID, TransferredSessionID2 = targetSession.SessionID };
            transferorSession.SetState(SessionState.Transferring);
            StopRingTimer(transferorSession); StopRingTimer(targetSession);
            lock (sync) { sessions.Remove(transferorSession); sessions.Remove(targetSession); sessions.Add(joined); }
            transferee.Session = target.Session = joined;
            foreach (var s in new[] { transferorSession, targetSession })
            {
                s.SetState(SessionState.Transferred);
                var closed = SessionClosed;
                if (closed != null) closed(this, new VoIPEventArgs<ISession>(s));
            }
            transferor.SetState(CallState.Transfered);
            targetLeg.SetState(CallState.Transfered);
            transferor.RaiseTransferState(TransferState.Success);
            var created = SessionCreated;
            if (created != null) created(this, new VoIPEventArgs<ISession>(joined));
            // A target that was still ringing is answered by joining; both sides are in call now.
            foreach (var leg in new[] { transferee, target }) { leg.SetState(CallState.InCall); }
            joined.SetState(SessionState.InCall);
        }

        /// <summary>Session form: the party both sessions share is the transferor.</summary>
        internal void AttendedTransfer(CallSession session, string otherSessionId)
        {
            var other = GetSession(otherSessionId) as CallSession;
            if (other == null) return;
            foreach (var leg in new[] { session.Caller, session.Callee })
                foreach (var otherLeg in new[] { other.Caller, other.Callee })
                    if (leg.Owner.ExtensionID == otherLeg.Owner.ExtensionID) { AttendedTransfer(leg, otherLeg); return; }
        }

        /// <summary>The leg, now dialling another number (same CallID, so the routing history goes on).</summary>
        static ServerCall Redial(ServerCall leg, string target)
        {
            leg.Redial(leg.IsIncoming ? new DialInfo(target, leg.Owner.ExtensionID) : new DialInfo(target, leg.DialInfo.CallerID) { CallerDisplay = leg.DialInfo.CallerDisplay });
            return leg;
        }

        /// <summary>Hangs up every session (engine stop).</summary>
        internal void CloseAll()
        {
            foreach (CallSession s in ActiveSessions) CloseSession(s, false);
        }

        #endregion
    }

    /// <summary>Engine events written to the engine log (Ozeki.Common.Logger) under the names the application filters on.</summary>
    internal static class EngineLog
    {
        internal static void Extension(IExtensionBase extension, int code, string message)
        {
            if (extension != null) Common.Logger.Logger.Log(code, Common.Logger.LogLevel.Info, "VoIPSDK.PBX.Extension." + extension.ExtensionID, message);
        }

        internal static void Session(ISession session, int code, string message)
        {
            Common.Logger.Logger.Log(code, Common.Logger.LogLevel.Info, "VoIPSDK.PBX.Session." + session.SessionID, message);
        }
    }
}
