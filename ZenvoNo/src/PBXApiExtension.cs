using log4net;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Extensions;
using VeltaBex.ApiExtension;
using ZenvoNo.Util;

namespace ZenvoNo
{
    /// <summary>
    /// An API extension: calls and messages reaching it go to the attached API client; with no
    /// client attached, calls are rejected and messages dropped.
    /// </summary>
    internal class PBXApiExtension : IApiExtension
    {
        private IApiExtensionClient client;

        public PBXApiExtension(string id)
        {
            ExtensionID = id;
        }

        public string ExtensionID { get; private set; }

        public string Type
        {
            get { return "APIExtension"; }
        }

        public void SetClient(IApiExtensionClient client)
        {
            this.client = client;
        }

        public IApiExtensionClient GetClient()
        {
            return client;
        }

        public void OnCalled(IPBXCall call, IncomingCallParams callParams)
        {
            var current = client;
            if (current == null)
            {
                this.Log().InfoFormat("Call from {0} rejected: no API client is connected", call.DialInfo.CallerID);
                call.Reject();
                return;
            }

            current.OnCalled(call, callParams);
        }

        public void OnMessageReceived(Message message)
        {
            var current = client;
            if (current == null)
            {
                this.Log().InfoFormat("Message from {0} dropped: no API client is connected", message.Sender);
                return;
            }

            current.OnMessageReceived(message);
        }

        public void LogCall(ICall call, string callPlaced)
        {
            this.Log().InfoFormat("Call to {0} placed by {1}", call.DialInfo.Dialed, callPlaced);
        }

        public void LogSendMessage(Message msg, string sentAt)
        {
            this.Log().InfoFormat("Message to {0} sent by {1}", msg.Recipient, sentAt);
        }

        public void LogSendMessageFailed()
        {
            this.Log().Warn("Sending the message failed");
        }
    }
}
