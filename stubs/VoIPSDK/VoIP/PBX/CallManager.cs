// Stand-in for the maker's SIP/media engine (VoIPSDK): call manager hooks (Ozeki.VoIP.PBX.CallManager).
// Written from how this project's code uses them; see README "Stand-ins".
using Ozeki.VoIP.PBX.Session;

namespace Ozeki.VoIP.PBX.CallManager
{
    public enum ExtensionStatus { OK, NotFound, Busy }

    public class ExtensionStatusResult
    {
        public ExtensionStatusResult() : this(ExtensionStatus.OK) { }
        public ExtensionStatusResult(ExtensionStatus status) { Status = status; ErrorCode = status == ExtensionStatus.OK ? 200 : status == ExtensionStatus.NotFound ? 404 : 486; }
        public ExtensionStatus Status { get; private set; }
        public int ErrorCode { get; set; }
    }

    public interface IExtensionStatusChecker
    {
        ExtensionStatusResult CheckStatus(RouteInfo routeInfo);
    }

    public interface ITransferFilter
    {
        bool IsAttendedTransferAllowed(ISession transferringSession, SessionAttendedTransferEventArgs transferInfo);
        bool IsBlindTransferAllowed(ISession transferringSession, SessionBlindTransferEventArgs transferInfo);
    }

    public interface ICallFilter
    {
        /// <summary>Asked before a new call is routed; false refuses the call (503).</summary>
        bool IsCallAllowed(IBaseCall call, int activeSessionCount);
    }

    public interface ICallManagerExtensions
    {
        ICallFilter CallFilter { get; set; }
        IExtensionStatusChecker ExtensionStatusChecker { get; set; }
        ITransferFilter TransferFilter { get; set; }
    }
}
