// Stand-in for the maker's SIP/media engine (VoIPSDK): PBX call, routing and extension types (Ozeki.VoIP.PBX*).
// Written from how this project's code uses them; see README "Stand-ins".
using System;
using System.Collections.Generic;
using Ozeki.Media;
using Ozeki.VoIP.PBX.Dialplan;
using Ozeki.VoIP.PBX.Session;

namespace Ozeki.VoIP.PBX
{
    public interface ICallMedia
    {
        IEnumerable<MediaType> SupportedMediaTypes { get; }
    }

    public interface IPBXCall : ICall
    {
        event EventHandler<VoIPEventArgs<TransferState>> TransferStateChanged;
        event EventHandler<InstantMessage> InstantMessageReceived;
        bool IsAnswered { get; }
        bool IsIncoming { get; }
        ICallMedia Media { get; }
        void Forward(string target);
        void SendInstantMessage(string content);
    }

    public class SessionIds
    {
        public SessionIds(string sessionId) { SessionId = sessionId; }
        public string SessionId { get; set; }
        public string MasterSessionId { get; set; }
        public string ParentSessionId { get; set; }
    }

    public class IncomingCallParams
    {
        public IncomingCallParams() { AdditionalParameters = new Dictionary<string, string>(); }
        public IExtensionBase SourceExtension { get; set; }
        public Destination PrevDestination { get; set; }
        public bool IsTransferredCall { get; set; }
        public SessionIds SessionIds { get; set; }
        public Dictionary<string, string> AdditionalParameters { get; set; }
    }

    public class RouteInfo
    {
        public RouteInfo() { State = RoutingState.Initial; }
        public RouteInfo(IExtensionBase sourceExtension, DialInfo dialInfo, RoutingState state)
        { SourceExtension = sourceExtension; DialInfo = dialInfo; SourceInitialDialInfo = dialInfo; State = state; DialedDestination = new Destination(dialInfo == null ? null : dialInfo.Dialed); }
        public IExtensionBase SourceExtension { get; set; }
        public DialInfo DialInfo { get; set; }
        public DialInfo SourceInitialDialInfo { get; set; }
        public Destination DialedDestination { get; set; }
        public Destination PrevDialedDestination { get; set; }
        public RoutingState State { get; set; }
        public SessionIds SessionIds { get; set; }
        public ISessionCall Transferee { get; set; }
    }

    public enum RegisterStatus { OK, NotFound, Forbidden, InternalServerError }

    public class RegisterResult
    {
        public RegisterResult(RegisterStatus status) { Status = status; }
        public RegisterStatus Status { get; private set; }
    }
}
