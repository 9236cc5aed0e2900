/*
 * Declares callbacks for phone-system events. These cover registration received, timed out or
 * removed for a SIP extension, each logged SIP message with its direction, and incoming call
 * requests.
 */
using Ozeki.Network;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Extensions;
using Ozeki.VoIP.SIP;

namespace VeltaBex
{
    public interface IPBXEventListener
    {
        void OnRegisterReceived(ISIPExtension extension, SIPAddress from, int expires);
        void OnRegisterTimedOut(ISIPExtension extension);
        void OnUnregisterReceived(ISIPExtension extension);
        void OnLogSIPMessage(SIPMessageInfo sipMessage, string userName, Endpoint remoteEndpoint, bool received);
        void OnCallRequestReceived(ISessionCall call);
    }
}
