// Stand-in for the maker's SIP/media engine (VoIPSDK): the base call, extension and event types of Ozeki.VoIP.
// Written from how this project's code uses them; see README "Stand-ins".
using System;
using System.Collections.Generic;
using Ozeki.Media;
using Ozeki.VoIP.SIP;

namespace Ozeki.VoIP
{
    public interface IExtensionBase
    {
        string ExtensionID { get; }
        string Type { get; }
        void OnMessageReceived(Message message);
    }

    public interface IBaseCall
    {
        string CallID { get; }
        IExtensionBase Owner { get; }
        DialInfo DialInfo { get; }
    }

    /// <summary>One side of a session, as the call manager sees it.</summary>
    public interface ISessionCall : IBaseCall
    {
        Ozeki.VoIP.PBX.Session.CallMediaDescription MediaDescription { get; }
    }

    public interface ICall : IBaseCall
    {
        CallState CallState { get; }
        event EventHandler<CallStateChangedArgs> CallStateChanged;
        /// <summary>A DTMF tone began on the other side.</summary>
        event EventHandler<VoIPEventArgs<DtmfInfo>> DtmfStarted;
        /// <summary>A whole DTMF tone was received from the other side.</summary>
        event EventHandler<VoIPEventArgs<DtmfInfo>> DtmfReceived;
        void Answer();
        void Answer(CallType callType);
        void Reject();
        void HangUp();
        void Hold();
        void Unhold();
        void BlindTransfer(string target);
        void AttendedTransfer(ICall other);
        void StartDTMFSignal(DtmfNamedEvents signal, DtmfSignallingMode mode = DtmfSignallingMode.OutOfBand);
        void StopDTMFSignal(DtmfNamedEvents signal);
    }

    public enum CallType { Audio, Video, AudioVideo }

    public class InstantMessage : EventArgs
    {
        public InstantMessage(string sender, string content) { Sender = sender; Content = content; }
        public string Sender { get; private set; }
        public string Content { get; private set; }
    }

    public enum CallState
    {
        Setup, Initiating, Ringing, Answered, InCall, Hold, HoldPending, ResumePending, InConference,
        Transfering, Transfered, TransferCompleted, TransferFailed, TransferBusy, TransferNotFound,
        Busy, Rejected, CallCanceled, CallFailed, Error, InternalError,
        Completed, WaitingAuthentication, WaitingAutherntication = WaitingAuthentication,
        /// <summary>The leg's media is connected: a leg at an extension of the PBX itself before it rings, the caller's leg on the answer, a leg on resume.</summary>
        Connected
    }

    public static class CallStateEx
    {
        public static bool IsHeld(this CallState s) { return s == CallState.Hold || s == CallState.HoldPending; }
        /// <summary>Not answered yet: a leg ringing at an extension of the PBX itself waits there (WaitingAuthentication) for it to answer or reject.</summary>
        public static bool IsRinging(this CallState s) { return s == CallState.Ringing || s == CallState.Setup || s == CallState.Initiating || s == CallState.WaitingAuthentication; }
        public static bool IsInSetupCall(this CallState s) { return s.IsRinging() || s == CallState.WaitingAuthentication; }
        public static bool IsInCall(this CallState s)
        {
            return s == CallState.Answered || s == CallState.InCall || s == CallState.Connected || s == CallState.Hold || s == CallState.HoldPending
                || s == CallState.ResumePending || s == CallState.InConference || s == CallState.Transfering;
        }
        public static bool IsCallEnded(this CallState s)
        {
            return s == CallState.Completed || s == CallState.Busy || s == CallState.Rejected || s == CallState.CallCanceled
                || s == CallState.CallFailed || s == CallState.Error || s == CallState.InternalError || s == CallState.Transfered || s == CallState.TransferCompleted;
        }
    }

    public class CallStateChangedArgs : EventArgs
    {
        public CallStateChangedArgs(CallState state, string error = null) { State = state; Error = error; }
        public CallState State { get; private set; }
        public string Error { get; private set; }
    }

    public class VoIPEventArgs<T> : EventArgs
    {
        public VoIPEventArgs(T item) { Item = item; }
        public T Item { get; private set; }
    }

    public class DialInfo
    {
        public DialInfo(string dialed) : this(dialed, (string)null) { }
        public DialInfo(string dialed, string callerId) { Dialed = dialed; CallerID = callerId; }
        public DialInfo(SIPAddress dialed, SIPAddress caller) : this(dialed == null ? null : dialed.UserName, caller) { }
        public DialInfo(string dialed, SIPAddress caller) : this(dialed, caller == null ? null : caller.UserName) { CallerDisplay = caller == null ? null : caller.DisplayName; }
        public string Dialed { get; set; }
        public string CallerID { get; set; }
        public string CallerDisplay { get; set; }
        public override string ToString() { return Dialed; }
    }

    public class DialParameters
    {
        public DialParameters(DialInfo dialInfo) { DialInfo = dialInfo; MediaTypes = new List<MediaType> { MediaType.Audio }; }
        public DialInfo DialInfo { get; set; }
        public List<MediaType> MediaTypes { get; set; }
        public CallType? CallType { get; set; }
    }

    public enum SRTPMode { None, Auto, Force }

    public enum TransferState { Transferring, Success, Failed, Busy, NotFound }

    public static class TransferStateEx
    {
        public static bool IsTransferFailed(this TransferState s) { return s == TransferState.Failed || s == TransferState.Busy || s == TransferState.NotFound; }
    }

    public enum DtmfSignallingMode { OutOfBand, InBand, SIPInfo }

    public class DtmfSignal
    {
        public DtmfSignal(int signal, int duration) { Signal = signal; Duration = duration; }
        public int Signal { get; private set; }
        /// <summary>Length of the tone in milliseconds (0 while it is still sounding).</summary>
        public int Duration { get; private set; }
    }

    public class DtmfInfo
    {
        public DtmfInfo(int signal, int duration, DtmfSignallingMode mode) { Signal = new DtmfSignal(signal, duration); SignallingMode = mode; }
        public DtmfSignal Signal { get; private set; }
        public DtmfSignallingMode SignallingMode { get; private set; }
    }

    public enum DtmfNamedEvents { Dtmf0, Dtmf1, Dtmf2, Dtmf3, Dtmf4, Dtmf5, Dtmf6, Dtmf7, Dtmf8, Dtmf9, DtmfStar, DtmfHashMark, DtmfA, DtmfB, DtmfC, DtmfD }

    public static class DtmfNamedEventConverter
    {
        const string Keys = "0123456789*#ABCD";
        public static DtmfNamedEvents FromString(string key) { return (DtmfNamedEvents)Keys.IndexOf(key.ToUpperInvariant()[0]); }
        public static string DtmfNamedEventsToString(int signal) { return signal >= 0 && signal < Keys.Length ? Keys[signal].ToString() : ""; }
    }

    public enum AddrSpecType { Sip, Sips, Tel }

    public partial class PhoneLineConfiguration
    {
        public PhoneLineConfiguration(SIPAccount account) { SIPAccount = account; ExpirationTime = 120; }
        public SIPAccount SIPAccount { get; set; }
        public int LocalPort { get; set; }
        public int ExpirationTime { get; set; }
    }

    public enum NatTraversalMethod { None, No_Nat = None, Stun, Static }

    public class NatConfiguration
    {
        public NatConfiguration() { }
        public NatConfiguration(NatTraversalMethod method) { TraversalMethodType = method; }
        public NatTraversalMethod TraversalMethodType { get; set; }
        public string StaticPublicAddress { get; set; }
        public string StunServerAddress { get; set; }
        public bool AutoDetect { get; set; }
    }
}
