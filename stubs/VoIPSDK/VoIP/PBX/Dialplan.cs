// Stand-in for the maker's SIP/media engine (VoIPSDK): dial plan types (Ozeki.VoIP.PBX.Dialplan).
// Written from how this project's code uses them; see README "Stand-ins".
using System.Collections.Generic;
using Ozeki.VoIP.PBX.Session;

namespace Ozeki.VoIP.PBX.Dialplan
{
    /// <summary>What a dial plan answers for a call: a Destination, or null for no route.</summary>
    public interface IDialplanResult { }

    public interface IDialplanProvider
    {
        string Name { get; }
        IDialplanResult GetDestination(RouteInfo routeInfo);
        SessionMode GetSessionMode(IBaseCall caller, IBaseCall callee, SessionMode defaultSessionMode);
    }

    public class Destination : IDialplanResult
    {
        public Destination(string extensionID) { ExtensionID = extensionID; AdditionalParameters = new Dictionary<string, string>(); }
        public Destination(DialInfo dialInfo) : this(dialInfo.Dialed) { DialInfo = dialInfo; }
        public string ExtensionID { get; set; }
        /// <summary>Seconds to ring before the call counts as unanswered; 0: the call manager's DefaultRingTime.</summary>
        public int RingTime { get; set; }
        public DialInfo DialInfo { get; set; }
        public Dictionary<string, string> AdditionalParameters { get; private set; }
        public override string ToString() { return ExtensionID + (DialInfo != null ? " (" + DialInfo.Dialed + ")" : ""); }
    }

    /// <summary>Dial plan answer that turns the call down (the caller's leg ends Rejected).</summary>
    public class RejectDestination : IDialplanResult
    {
        public override string ToString() { return "Reject"; }
    }

    public enum RoutingState
    {
        // The callers' other names for a call's first routing (Start, Connected), a callee that did not answer
        // (Unanswered) or cannot be reached (Offline) come before the engine's own, by which Mono then writes the state.
        Start, Connected = Start, Initial = Start, Calling, Ok, Default, Busy, Unanswered, NoAnswer = Unanswered,
        Offline, NotFound = Offline, Failed, Transfer, SendWithQueue
    }
}
