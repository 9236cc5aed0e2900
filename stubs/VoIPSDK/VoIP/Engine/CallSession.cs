// Stand-in for the maker's SIP/media engine (VoIPSDK): a session of the in-memory engine, pairing the
// caller's leg with the callee's leg. It keeps the session state, the times and the media handlers that
// the application attaches to its parties (no RTP flows here).
using System;
using System.Collections.Generic;
using Ozeki.Media.MediaHandlers;
using Ozeki.VoIP.PBX.Session;

namespace Ozeki.VoIP.Engine
{
    internal class CallSession : ISession
    {
        readonly CallManager manager;
        readonly object sync = new object();
        SessionState state = SessionState.Created;
        DateTime stateTime, answerTime, endTime;
        readonly List<KeyValuePair<CallParty, object>> media = new List<KeyValuePair<CallParty, object>>();

        public CallSession(CallManager manager, ServerCall caller, ServerCall callee, string sessionId, string masterId, string parentId, SessionMode mode)
        {
            this.manager = manager;
            Caller = caller; Callee = callee;
            SessionID = sessionId ?? "session-" + Guid.NewGuid().ToString("N");
            MasterSessionID = masterId ?? SessionID;
            ParentSessionID = parentId;
            Mode = mode;
            StartTime = stateTime = DateTime.Now;
        }

        internal ServerCall Caller { get; private set; }
        internal ServerCall Callee { get; private set; }
        internal SessionMode Mode { get; private set; }

        public string SessionID { get; private set; }
        public string MasterSessionID { get; private set; }
        public string ParentSessionID { get; private set; }
        public string TransferredSessionID { get; internal set; }
        public string TransferredSessionID2 { get; internal set; }
        public ISessionCall CallerInfo { get { return Caller; } }
        public ISessionCall CalleeInfo { get { return Callee; } }
        public SessionState SessionState { get { lock (sync) return state; } }
        public event EventHandler<SessionStateChangeEventArgs> SessionStateChanged;
        public DateTime StartTime { get; private set; }

        public TimeSpan RingDuration
        {
            get { lock (sync) return (answerTime != default(DateTime) ? answerTime : endTime != default(DateTime) ? endTime : DateTime.Now) - StartTime; }
        }

        public TimeSpan TalkDuration
        {
            get { lock (sync) return answerTime == default(DateTime) ? TimeSpan.Zero : (endTime != default(DateTime) ? endTime : DateTime.Now) - answerTime; }
        }

        public TimeSpan StateDuration { get { lock (sync) return DateTime.Now - stateTime; } }

        public SessionDirection GetDirection()
        {
            bool inbound = SIPExtension.IsLine(Caller.Owner), outbound = SIPExtension.IsLine(Callee.Owner);
            return inbound ? SessionDirection.Inbound : outbound ? SessionDirection.Outbound : SessionDirection.Internal;
        }

        internal ServerCall Other(ServerCall leg) { return leg == Caller ? Callee : leg == Callee ? Caller : null; }

        internal ServerCall Leg(CallParty party) { return party == CallParty.Callee ? Callee : Caller; }

        /// <summary>Moves the session on; an ended session stays ended.</summary>
        internal bool SetState(SessionState newState, int statusCode = 0, string reason = null)
        {
            SessionState previous;
            lock (sync)
            {
                if (state == newState || state.IsSessionEnded()) return false;
                previous = state;
                state = newState;
                stateTime = DateTime.Now;
                if (newState == SessionState.InCall && answerTime == default(DateTime)) answerTime = stateTime;
                if (newState.IsSessionEnded()) { endTime = stateTime; media.Clear(); }
            }
            EngineLog.Session(this, 1005, "Session state: " + previous + " -> " + newState);
            var handler = SessionStateChanged;
            if (handler != null) handler(this, new SessionStateChangeEventArgs(previous, newState, statusCode, reason));
            return true;
        }

        /// <summary>Works out the hold state from which legs hold: the callee holding puts the caller on hold (WeHeld).</summary>
        internal void HoldChanged()
        {
            bool callerHolds = Caller.Held, calleeHolds = Callee.Held;
            SetState(callerHolds && calleeHolds ? SessionState.BothHeld : calleeHolds ? SessionState.WeHeld : callerHolds ? SessionState.OtherHeld : SessionState.InCall);
        }

        /// <summary>The PBX holds the whole session (InHold) and resumes it; the phones' own holds are the legs'.</summary>
        public void Hold() { if (SessionState.IsInCall() && SessionState != SessionState.Transferring) SetState(SessionState.InHold); }
        public void Unhold() { if (SessionState == SessionState.InHold) HoldChanged(); }
        public void Forward(string target) { manager.Forward(Callee, target); }
        /// <summary>The given party is the transferor; its partner goes on to the target.</summary>
        public void BlindTransfer(CallParty party, string target) { manager.BlindTransfer(Leg(party), target); }
        public void AttendedTransfer(string otherSessionId) { manager.AttendedTransfer(this, otherSessionId); }
        public void Close() { manager.CloseSession(this, false); }
        public void CloseWithHangUp() { manager.CloseSession(this, true); }

        /// <summary>The tone is played to the given party: its leg's DTMF listeners hear it.</summary>
        public void SendDTMF(int signal, CallParty party)
        {
            foreach (var leg in party == CallParty.Both ? new[] { Caller, Callee } : new[] { Leg(party) })
            {
                leg.RaiseDtmf(true, new DtmfInfo(signal, 0, DtmfSignallingMode.OutOfBand));
                leg.RaiseDtmf(false, new DtmfInfo(signal, 250, DtmfSignallingMode.OutOfBand));
            }
        }

        bool Attach(CallParty party, object handler)
        {
            lock (sync)
            {
                if (state.IsSessionEnded()) return false;
                var item = new KeyValuePair<CallParty, object>(party, handler);
                if (!media.Contains(item)) media.Add(item);
                return true;
            }
        }

        bool Detach(CallParty party, object handler)
        {
            lock (sync) return media.Remove(new KeyValuePair<CallParty, object>(party, handler));
        }

        /// <summary>The media handlers attached to a party (kept for the media layer; no audio flows in memory).</summary>
        internal List<object> GetMedia(CallParty party)
        {
            lock (sync) return media.FindAll(m => m.Key == party).ConvertAll(m => m.Value);
        }

        public bool ConnectAudioSender(CallParty party, IAudioSender sender) { return Attach(party, sender); }
        public bool DisconnectAudioSender(CallParty party, IAudioSender sender) { return Detach(party, sender); }
        public bool ConnectAudioReceiver(CallParty party, IAudioReceiver receiver) { return Attach(party, receiver); }
        public bool DisconnectAudioReceiver(CallParty party, IAudioReceiver receiver) { return Detach(party, receiver); }
        public bool ConnectVideoReceiver(CallParty party, IVideoReceiver receiver) { return Attach(party, receiver); }
        public bool DisconnectVideoReceiver(CallParty party, IVideoReceiver receiver) { return Detach(party, receiver); }

        public override string ToString() { return string.Format("{0}: {1} -> {2} ({3})", SessionID, Caller.Owner.ExtensionID, Callee.Owner.ExtensionID, SessionState); }
    }
}
