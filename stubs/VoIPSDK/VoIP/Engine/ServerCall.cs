// Stand-in for the maker's SIP/media engine (VoIPSDK): one leg of a call inside the in-memory engine.
// A leg belongs to one extension (its Owner); the call manager pairs two legs in a session and every
// action on a leg (answer, reject, hang up, hold, transfer, DTMF, text) is carried to the session and the
// other leg. No SIP or RTP here.
using System;
using System.Collections.Generic;
using Ozeki.Media;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Session;

namespace Ozeki.VoIP.Engine
{
    internal class ServerCall : IPBXCall, ISessionCall, ICallMedia, PBX.Extensions.SIP.ISIPCallOwnerSetter
    {
        static int lastId;
        readonly CallManager manager;
        readonly object sync = new object();
        CallState state = CallState.Setup;
        readonly Dictionary<DtmfNamedEvents, DateTime> dtmfStarted = new Dictionary<DtmfNamedEvents, DateTime>();

        public ServerCall(CallManager manager, IExtensionBase owner, DialInfo dialInfo, IEnumerable<MediaType> mediaTypes, bool incoming)
        {
            this.manager = manager;
            Owner = owner;
            DialInfo = dialInfo;
            IsIncoming = incoming;
            SupportedMediaTypes = new List<MediaType>(mediaTypes ?? new[] { MediaType.Audio });
            CallID = "call-" + System.Threading.Interlocked.Increment(ref lastId) + "-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>A SIP leg's id is its dialog's Call-ID (SIPLayer): the packet filter (ZenvoNo's SipRtpFilter) ties a session to its SIP messages by it.</summary>
        public string CallID { get; internal set; }
        public IExtensionBase Owner { get; internal set; }
        public DialInfo DialInfo { get; private set; }
        internal void Redial(DialInfo dialInfo) { DialInfo = dialInfo; }
        /// <summary>The application replaces the owner of a SIP call request (e.g. with its own wrapper of the extension).</summary>
        public void SetOwner(PBX.Extensions.ISIPExtension owner) { Owner = owner; }
        public bool IsIncoming { get; private set; }
        public bool IsAnswered { get; private set; }
        public ICallMedia Media { get { return this; } }
        public IEnumerable<MediaType> SupportedMediaTypes { get; private set; }
        public CallMediaDescription MediaDescription { get; internal set; }
        public CallType CallType { get; internal set; }
        /// <summary>The session this leg is in (null before routing and after it ended).</summary>
        internal CallSession Session { get; set; }
        internal bool Held { get; private set; }

        public CallState CallState { get { lock (sync) return state; } }

        public event EventHandler<CallStateChangedArgs> CallStateChanged;
        public event EventHandler<VoIPEventArgs<DtmfInfo>> DtmfStarted;
        public event EventHandler<VoIPEventArgs<DtmfInfo>> DtmfReceived;
        public event EventHandler<VoIPEventArgs<TransferState>> TransferStateChanged;
        public event EventHandler<InstantMessage> InstantMessageReceived;

        /// <summary>Moves the leg to a new state and tells its listeners; an ended leg stays ended.</summary>
        internal bool SetState(CallState newState, string error = null)
        {
            lock (sync)
            {
                if (state == newState || state.IsCallEnded()) return false;
                // A leg ringing at an extension of the PBX itself then waits for that extension to answer or reject it.
                state = newState == CallState.Ringing && IsIncoming && Owner is PBX.Extensions.IExtension ? CallState.WaitingAuthentication : newState;
                if (newState == CallState.Answered) IsAnswered = true;
                if (newState.IsCallEnded()) Held = false;
            }
            var handler = CallStateChanged;
            if (handler != null) handler(this, new CallStateChangedArgs(newState, error));
            return true;
        }

        public void Answer() { Answer(CallType.Audio); }

        public void Answer(CallType callType)
        {
            CallType = callType;
            if (IsIncoming && Unanswered) manager.Answered(this);
        }

        public void Reject()
        {
            if (IsIncoming && Unanswered) manager.Rejected(this);
        }

        /// <summary>Ringing, or connected before the answer (a leg at an extension of the PBX itself).</summary>
        bool Unanswered { get { var s = CallState; return s.IsRinging() || s == CallState.Connected && !IsAnswered; } }

        public void HangUp()
        {
            if (CallState.IsCallEnded()) return;
            manager.HungUp(this);
        }

        public void Hold() { SetHold(true); }
        public void Unhold() { SetHold(false); }

        void SetHold(bool hold)
        {
            lock (sync)
            {
                if (Held == hold || !(state.IsInCall())) return;
                Held = hold;
            }
            // On resume the media connects again (Connected), and the leg is in call.
            if (!hold) SetState(CallState.Connected);
            SetState(hold ? CallState.Hold : CallState.InCall);
            var session = Session;
            if (session != null) session.HoldChanged();
        }

        public void BlindTransfer(string target) { manager.BlindTransfer(this, target); }

        public void AttendedTransfer(ICall other)
        {
            var otherLeg = other as ServerCall;
            if (otherLeg == null) { RaiseTransferState(TransferState.Failed); return; }
            manager.AttendedTransfer(this, otherLeg);
        }

        public void Forward(string target) { manager.Forward(this, target); }

        public void StartDTMFSignal(DtmfNamedEvents signal, DtmfSignallingMode mode = DtmfSignallingMode.OutOfBand)
        {
            lock (sync) dtmfStarted[signal] = DateTime.Now;
            var other = OtherLeg;
            if (other != null) other.RaiseDtmf(true, new DtmfInfo((int)signal, 0, mode));
        }

        public void StopDTMFSignal(DtmfNamedEvents signal)
        {
            DateTime start;
            int duration;
            lock (sync)
            {
                duration = dtmfStarted.TryGetValue(signal, out start) ? (int)(DateTime.Now - start).TotalMilliseconds : 0;
                dtmfStarted.Remove(signal);
            }
            var other = OtherLeg;
            if (other != null) other.RaiseDtmf(false, new DtmfInfo((int)signal, duration, DtmfSignallingMode.OutOfBand));
        }

        public void SendInstantMessage(string content)
        {
            var other = OtherLeg;
            if (other == null) return;
            var handler = other.InstantMessageReceived;
            if (handler != null) handler(other, new InstantMessage(Owner == null ? null : Owner.ExtensionID, content));
        }

        ServerCall OtherLeg
        {
            get { var s = Session; return s == null ? null : s.Other(this); }
        }

        /// <summary>A tone reaches this leg: DtmfStarted when it begins, DtmfReceived when it is complete.</summary>
        internal void RaiseDtmf(bool started, DtmfInfo info)
        {
            var handler = started ? DtmfStarted : DtmfReceived;
            if (handler != null) handler(this, new VoIPEventArgs<DtmfInfo>(info));
        }

        internal void RaiseTransferState(TransferState transferState)
        {
            var handler = TransferStateChanged;
            if (handler != null) handler(this, new VoIPEventArgs<TransferState>(transferState));
        }

        public override string ToString() { return string.Format("{0} ({1}, {2})", CallID, Owner == null ? "?" : Owner.ExtensionID, CallState); }
    }
}
