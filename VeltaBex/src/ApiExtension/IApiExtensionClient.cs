/*
 * Declares the callbacks an API extension client receives: incoming messages, incoming calls and
 * disconnection.
 */
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;

namespace VeltaBex.ApiExtension
{
    public interface IApiExtensionClient
    {
        void OnMessageReceived(Ozeki.VoIP.Message message);
        void Disconnect();
        void OnCalled(IPBXCall call, IncomingCallParams callParams);
    }
}
