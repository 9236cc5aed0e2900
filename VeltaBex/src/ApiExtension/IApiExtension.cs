/*
 * Declares an API-driven extension that holds a client set through SetClient and logs calls,
 * message sends and failed sends.
 */
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Extensions;

namespace VeltaBex.ApiExtension
{
    public interface IApiExtension : IExtension
    {
        void SetClient(IApiExtensionClient client);
        IApiExtensionClient GetClient();

        void LogCall(Ozeki.VoIP.ICall call, string callPlaced);

        void LogSendMessage(Ozeki.VoIP.Message msg, string sentAt);

        void LogSendMessageFailed();
    }
}
