// Stand-in for the maker's SIP/media engine (VoIPSDK): session types (Ozeki.VoIP.PBX.Session).
// Written from how this project's code uses them; see README "Stand-ins".
using System;
using System.Collections.Generic;
using Ozeki.Media.MediaHandlers;
using Ozeki.Media.Session;
using Ozeki.VoIP.SIP;

namespace Ozeki.VoIP.PBX.Session
{
    public enum CallParty { Caller, Callee, Both, Remote, A = Caller, B = Callee }

    public enum SessionMode { Proxy, P2P, Loose }

    public enum SessionState
    {
        None, NONE = None, Created, STARTED, Connected, Established, InCall, OnHold, InHold, WeHeld, OtherHeld, BothHeld, WeHeldBoth,
        Transferring, Transferred, Busy, Blocked, Canceled, CALLER_CANCELED, ByeSent, ByeReceived, SessionFailed, Completed
    }

    public static class SessionStateEx
    {
        public static bool IsRinging(this SessionState s) { return s == SessionState.Created || s == SessionState.STARTED; }
        public static bool IsHeld(this SessionState s)
        {
            return s == SessionState.OnHold || s == SessionState.InHold || s == SessionState.WeHeld || s == SessionState.OtherHeld
                || s == SessionState.BothHeld || s == SessionState.WeHeldBoth;
        }
        public static bool IsInCall(this SessionState s)
        {
            return s == SessionState.Connected || s == SessionState.Established || s == SessionState.InCall || s == SessionState.Transferring || s.IsHeld();
        }
        public static bool IsSessionEndedWithError(this SessionState s)
        {
            return s == SessionState.Busy || s == SessionState.Blocked || s == SessionState.SessionFailed;
        }
        public static bool IsSessionEnded(this SessionState s)
        {
            return s == SessionState.Transferred || s == SessionState.Canceled || s == SessionState.CALLER_CANCELED || s == SessionState.ByeSent
                || s == SessionState.ByeReceived || s == SessionState.Completed || s.IsSessionEndedWithError();
        }
        public static bool IsCompleted(this SessionState s) { return s.IsSessionEnded(); }
    }

    public class SessionStateChangeEventArgs : EventArgs
    {
        public SessionStateChangeEventArgs(SessionState previous, SessionState state, int statusCode = 0, string reasonPhrase = null)
        { PreviousSessionState = previous; SessionState = state; StatusCode = statusCode; ReasonPhrase = reasonPhrase; }
        public SessionState PreviousSessionState { get; private set; }
        public SessionState SessionState { get; private set; }
        /// <summary>SIP-style status of an unsuccessful end (486, 404, ...); 0 otherwise.</summary>
        public int StatusCode { get; private set; }
        public string ReasonPhrase { get; private set; }
        /// <summary>True for the change that puts a ringing session in call.</summary>
        public bool IsCallAnsweredEvent { get { return SessionState == SessionState.InCall && PreviousSessionState.IsRinging(); } }
    }

    public class CallMediaDescription
    {
        public CallMediaDescription(string connection, List<MediaChannelDescription> channels) { this.connection = connection; MediaChannels = channels; }
        readonly string connection;
        public string GetConnection() { return connection; }
        public List<MediaChannelDescription> MediaChannels { get; private set; }
    }

    public enum SessionDirection { Internal, Inbound, Outbound }

    /// <summary>What a session offers for putting media on its parties.</summary>
    public interface ISessionMediaConnector
    {
        bool ConnectAudioSender(CallParty party, IAudioSender sender);
        bool DisconnectAudioSender(CallParty party, IAudioSender sender);
        bool ConnectAudioReceiver(CallParty party, IAudioReceiver receiver);
        bool DisconnectAudioReceiver(CallParty party, IAudioReceiver receiver);
        bool ConnectVideoReceiver(CallParty party, IVideoReceiver receiver);
        bool DisconnectVideoReceiver(CallParty party, IVideoReceiver receiver);
    }

    public interface ISession : ISessionMediaConnector
    {
        string SessionID { get; }
        string MasterSessionID { get; }
        string ParentSessionID { get; }
        string TransferredSessionID { get; }
        string TransferredSessionID2 { get; }
        ISessionCall CallerInfo { get; }
        ISessionCall CalleeInfo { get; }
        SessionState SessionState { get; }
        event EventHandler<SessionStateChangeEventArgs> SessionStateChanged;
        DateTime StartTime { get; }
        TimeSpan TalkDuration { get; }
        TimeSpan RingDuration { get; }
        TimeSpan StateDuration { get; }
        SessionDirection GetDirection();
        void Hold();
        void Unhold();
        void Forward(string target);
        void BlindTransfer(CallParty party, string target);
        void AttendedTransfer(string otherSessionId);
        void Close();
        void CloseWithHangUp();
        void SendDTMF(int signal, CallParty party);
    }

    public interface ISessionContainer
    {
        IBaseCall GetOtherCall(IBaseCall call);
        ISession GetSession(IBaseCall call);
        ISession GetSession(string sessionID);
        IEnumerable<ISession> GetSessionsByExtension(string extensionID);
        IEnumerable<ISession> GetSessionsByCallID(string callId);
        IEnumerable<ISession> GetSessions(string callerExtID, SIPAddress callerID, string calleeExtID, SIPAddress dialedNumber);
        IEnumerable<ISession> ActiveSessions { get; }
    }

    public class SessionAttendedTransferEventArgs : EventArgs
    {
        public SessionAttendedTransferEventArgs(ISessionCall transferor, ISessionCall transferee, ISessionCall target)
        { Transferor = transferor; Transferee = transferee; Target = target; }
        public ISessionCall Transferor { get; private set; }
        public ISessionCall Transferee { get; private set; }
        public ISessionCall Target { get; private set; }
    }

    public class SessionBlindTransferEventArgs : EventArgs
    {
        public SessionBlindTransferEventArgs(ISessionCall transferor, ISessionCall transferee, string target)
        { Transferor = transferor; Transferee = transferee; Target = target; }
        public ISessionCall Transferor { get; private set; }
        public ISessionCall Transferee { get; private set; }
        public string Target { get; private set; }
    }
}
