/*
 * Places an outgoing call for a webphone client's dial request. Start converts the requested media
 * type to PBX media types and picks the extension that appears as the caller. It then creates a
 * server call dialing the requested number, starts the base handler and hands the call to the call
 * manager for routing. The handler's call id is the one from the request, so client events refer
 * to it.
 */
using System.Collections.Generic;
using VelneZa.Client;
using VelneZa.Client.Call;
using VelneZa.Client.Clients;
using VeltaBex;
using GarmeNia.ServiceLocator;
using Ozeki.Media;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Extensions;
using Ozeki.VoIP.PBX.Services;

namespace VelneZa.CallHandlers {
    internal class OutgoingCallHandler : AbstractCallHandler {
        private readonly CallRequestInfo callRequestInfo;
        private readonly IPBXCallFactory pbxCallFactory;
        private readonly ICallManager callManager;
        #region Construction
        public OutgoingCallHandler(IWebphoneClient webphoneClient, CallRequestInfo callRequestInfo)
            : base(webphoneClient, callRequestInfo.CallId, "WellaLor.CallHandlers.OutgoingCallHandler") {
            this.callRequestInfo = callRequestInfo;
            this.pbxCallFactory = ServiceLocator.GetService<IPBXCallFactory>();
            this.callManager = ServiceLocator.GetService<ICallManager>();
        }
        #endregion Construction
        public override void Start() {
            List<Ozeki.Media.MediaType> mediaTypes = new List<Ozeki.Media.MediaType>();
            // Audio maps to audio only, and video maps to audio plus video; any other value leaves
            // the list empty.
            switch (callRequestInfo.MediaType) {
                case Client.Call.MediaType.Audio:
                    mediaTypes.Add(Ozeki.Media.MediaType.Audio);
                    break;
                case Client.Call.MediaType.Video:
                    mediaTypes.Add(Ozeki.Media.MediaType.Audio);
                    mediaTypes.Add(Ozeki.Media.MediaType.Video);
                    break;
            }

            IExtension extension = WebphoneClient;

                IOutsideLine outsidelineWebphoneClient = WebphoneClient as IOutsideLine;

                // A client that is also an outside line is presented through a substitute
                // extension carrying its extension ID, line ID and type; otherwise the client
                // itself is the caller.
                if (outsidelineWebphoneClient != null) {
                    extension = new FakeOutsideLineExtension(
                        WebphoneClient.ExtensionID, outsidelineWebphoneClient.LineId, WebphoneClient.Type
                    );
                }

            Call = pbxCallFactory.CreateServerCall(extension, new DialParameters(
                new DialInfo(callRequestInfo.PhoneNumber, WebphoneClient.RemoteAddress)) { MediaTypes = mediaTypes });
            // Call is assigned before base.Start runs, and routing comes only after it.
            base.Start();
            callManager.RouteCall(Call);
        }
    }
}
