using System;
using System.Linq;
using OPSSDKCommon.Model.Call;
using OPSSDKCommon.Model.Extension;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Services;
using VeltaBex.ApiExtension;
using GarmeNia.Concurrent;
using GarmeNia.ServiceLocator;
using Model = OPSSDKCommon.Model;

namespace OPSSDKPlugin.Managers
{
    // Represents a class, that handles Sdk connections, calls and messages between the PBX and SDK in a manager-like manner
    internal class ApiExtensionManager
    {
        // Contains all links OpsSdkExtensionClient-OPSClient
        private ConcurrentList<OpsSdkExtensionClient> _extensions;

        private IExtensionContainer _extensionContainer;

        public ApiExtensionManager()
        {
            _extensionContainer = ServiceLocator.GetService<IExtensionContainer>();
            _extensions = new ConcurrentList<OpsSdkExtensionClient>();
        }

        // Attaches a new SDK Client and subscribes to it's events
        public void Add(OPSClient opsClient)
        {
            opsClient.ApiExtensionConnectionRequest += opsClient_ApiExtensionConnectionRequest;
            opsClient.CreateCallRequest += OpsClientOnCreateCallRequest;
            opsClient.CallStateModificationRequest += opsClient_CallActionRequest;
        }

        // Handles a new Call Action sent by the SDK
        private void opsClient_CallActionRequest(object sender, Model.Call.CallActionInfo e)
        {
            // The lookup matches both the sending client and the extension id, so a client can
            // only act through extensions it connected itself. Requests that match nothing are
            // dropped without a reply.
            var extensionClient = _extensions.FirstOrDefault(c => c.Client == sender && c.ExtensionId == e.ExtensionId);
            if (extensionClient != null)
            {
                extensionClient.OnCallActionRequest(e);
            }
        }

        // Handles a new Call creation sent by the SDK
        private void OpsClientOnCreateCallRequest(object sender, CreateCallInfo createCallInfo)
        {
            // The lookup requires both the sending client and the extension id to match.
            var extensionClient = _extensions.FirstOrDefault(c => c.Client == sender && c.ExtensionId == createCallInfo.ExtensionId);
            if (extensionClient != null)
            {
                createCallInfo.CallId = extensionClient.OnCallCreateRequest(createCallInfo);
            }

            // The reply is always sent, so the SDK side gets an answer even when no connected
            // extension matched. In that case CallId is left as it arrived.
            OPSClient client = (OPSClient)sender;
            client.OnCallCreated(createCallInfo);
        }

        // Handles a new connection sent by the SDK
        private void opsClient_ApiExtensionConnectionRequest(object sender, APIExtensionInfo apiExtensionInfo)
        {
            OPSClient client = (OPSClient)sender;

            bool result = Connect(client, apiExtensionInfo.ExtensionId);

            apiExtensionInfo.Result = result;
            client.OnApiExtensionConnectionResponse(apiExtensionInfo);
        }

        // Connects the SDK Client to the PBX
        private bool Connect(OPSClient client, string extensionId)
        {
            OpsSdkExtensionClient extensionClient = null;
            // "SYSTEM" skips the container lookup and gets a fresh SystemExtension, which is never
            // given this client through SetClient.
            if (extensionId == "SYSTEM")
            {
                extensionClient = new OpsSdkExtensionClient(client, new SystemExtension());
            }
            else
            {
                IExtensionBase extension = _extensionContainer.GetExtension(extensionId);

                // Only IApiExtension extensions may be connected. Anything else is answered with
                // false and subscribes nothing.
                if (extension == null || !(extension is IApiExtension))
                {
                    return false;
                }

                extensionClient = new OpsSdkExtensionClient(client, (Ozeki.VoIP.PBX.Extensions.IExtension)extension);
                ((IApiExtension)extension).SetClient(extensionClient);
            }

            // A client gets one link per successful Connect and one Disconnected subscription each
            // time.
            _extensions.Add(extensionClient);

            // subscribe to the client's Disconnected event, so that the client can be removed once it's disconnected
            client.Disconnected += client_Disconnected;

            return true;
        }

        // Handles a SDK Client's disconnection
        private void client_Disconnected(object sender, EventArgs e)
        {
            // The handler is subscribed once per Connect, so each invocation removes one of the
            // client's links until none are left.
            var extensionClient = _extensions.FirstOrDefault(c => c.Client == sender);
            if (extensionClient != null)
            {
                IExtensionBase extension = _extensionContainer.GetExtension(extensionClient.ExtensionId);
                // The extension's client is cleared only if it still points at this link, so a
                // newer connection that replaced it is kept.
                if (extension != null && extension is IApiExtension && ((IApiExtension)extension).GetClient() == extensionClient)
                {
                    ((IApiExtension)extension).SetClient(null);
                }

                // Disposing hangs up the calls tracked by the link and releases its media handlers
                // before the link leaves the list.
                extensionClient.Dispose();
                _extensions.TryRemove(extensionClient);
            }
        }
    }
}
