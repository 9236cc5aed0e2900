/*
 * Connects one PBX extension to one SDK client, relaying calls, DTMF, media and text messages in
 * both directions. Calls created for the client or ringing the extension are kept by call ID, and
 * their state and DTMF events are forwarded to the client. Client requests for call actions, DTMF,
 * media channels, SMS and e-mail are looked up against those stored calls, or handed to the PBX
 * message queue. Media channels are tracked by channel ID in separate audio and video handler
 * maps, filled by connect requests and emptied by disconnect requests. Dispose detaches every
 * client handler, hangs up the stored calls and disposes the media handlers, and it runs its body
 * at most once.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using OPSSDKCommon.Model.Extension;
using OPSSDKCommon.Model.Message;
using OPSSDKCommon.Model.Session;
using Ozeki.Media;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Extensions;
using Ozeki.VoIP.PBX.Services;
using VeltaBex.ApiExtension;
using VeltaBex.Message;
using VeltaBex.Message.SMS;
using VeltaBex.MessageQueue;
using GarmeNia.ServiceLocator;
using Model = OPSSDKCommon.Model;


namespace OPSSDKPlugin.Managers
{
    // this object represents a client of the OPS SDK
    // an instance of the OpsSdkExtensionClient is connecting VeltaBex.ApiExtension.IApiExtension instances and OPSClient instances
    internal class OpsSdkExtensionClient : IApiExtensionClient
    {
        // the extension, that the SDK client is connected to
        private readonly IExtension _extension;

        /// <summary>
        /// Calls this client may act on, keyed by call ID, holding both calls it created and
        /// incoming calls to the extension. A request naming an ID that is not here is ignored.
        /// </summary>
        private ConcurrentDictionary<string, ICall> _createdCalls;

        /// <summary>
        /// Audio handlers keyed by the channel ID the client chose in its connect request. Incoming
        /// media packets are routed by that ID.
        /// </summary>
        private ConcurrentDictionary<int, CallAudioHandler> _audioHandlers;

        /// <summary>
        /// Video handlers keyed by channel ID. If one ID is present in both maps, a packet on that
        /// channel is given to both handlers.
        /// </summary>
        private ConcurrentDictionary<int, CallVideoHandler> _videoHandlers;

        /// <summary>
        /// The three PBX services below are resolved from the service locator once, in the
        /// constructor.
        /// </summary>
        private IPBXCallFactory _pbxCallFactory;

        private ICallManager _callManager;

        private IMessageQueueManager _pbxMessageManager;

        // used to track if this instance is disposed (back off is nonzero) or not (back off is zero)
        private int disposed;

        /// <summary>
        /// Every client event is subscribed here and unsubscribed in Dispose. A handler added here
        /// also needs a matching removal there, or the client keeps calling into a disposed
        /// instance.
        /// </summary>
        public OpsSdkExtensionClient(OPSClient client, IExtension extension)
        {
            _extension = extension;
            ExtensionId = extension.ExtensionID;
            Client = client;

            _createdCalls = new ConcurrentDictionary<string, ICall>();

            _pbxCallFactory = ServiceLocator.GetService<IPBXCallFactory>();
            _callManager = ServiceLocator.GetService<ICallManager>();
            _pbxMessageManager = ServiceLocator.GetService<IMessageQueueManager>();

            _audioHandlers = new ConcurrentDictionary<int, CallAudioHandler>();
            _videoHandlers = new ConcurrentDictionary<int, CallVideoHandler>();

            //OpsClient may be null in cases text messaging simulation
            if (Client != null)
            {
                Client.MediaDataReceived += _client_MediaDataReceived;
                Client.CallConnectAudioRequest += _client_CallAudioConnectRequest;
                Client.CallConnectVideoRequest += Client_CallConnectVideoRequest;
                Client.MediaDisconnectRequest += _client_MediaDisconnectRequest;
                Client.DTMFSignalStarted += Client_DTMFSignalStarted;
                Client.DTMFSignalStopped += Client_DTMFSignalStopped;
                Client.SendEmailRequest += Client_SendEmailRequest;
                Client.SendSMSRequest += Client_SendSMSRequest;
            }
        }

        public string ExtensionId { get; private set; }

        public OPSClient Client { get; private set; }

        /// <summary>
        /// The call is only created here; it is routed after the client sends a Start action
        /// through OnCallActionRequest. Caller name and display both default to the extension ID
        /// and are overridden separately, so CallerUsername null with CallerDisplayName "Reception"
        /// dials from the extension ID shown as "Reception".
        /// </summary>
        internal string OnCallCreateRequest(Model.Call.CreateCallInfo e)
        {
            string source = _extension.ExtensionID;
            string displayName = _extension.ExtensionID;
            if (e.CallerUsername != null)
            {
                source = e.CallerUsername;
            }

            if (e.CallerDisplayName != null)
            {
                displayName = e.CallerDisplayName;
            }

            var dialInfo = new DialInfo(e.OtherParty, source) { CallerDisplay = displayName };
            var pbxCall = _pbxCallFactory.CreateServerCall(_extension, new DialParameters(dialInfo) { CallType = e.CallType });

            IApiExtension apiExtension = _extension as IApiExtension;
            if (apiExtension != null)
            {
                apiExtension.LogCall(pbxCall, "SDK client");
            }

            // The call ID is returned only if it was newly stored; if the ID is already present,
            // null is returned and no events are subscribed for the new call.
            if (_createdCalls.TryAdd(pbxCall.CallID, pbxCall))
            {
                SubscribeCallEvents(pbxCall);
                return pbxCall.CallID;
            }

            return null;
        }

        /// <summary>
        /// Every stored call is subscribed once, and RemoveCall detaches the same three handlers
        /// when the call ends.
        /// </summary>
        private void SubscribeCallEvents(ICall call)
        {
            call.CallStateChanged += CallOnCallStateChanged;
            call.DtmfStarted += CallDtmfStarted;
            call.DtmfReceived += CallDtmfReceived;
        }

        public void UnsubscribeCallEvents(ICall call)
        {
            call.CallStateChanged -= CallOnCallStateChanged;
            call.DtmfStarted -= CallDtmfStarted;
            call.DtmfReceived -= CallDtmfReceived;
        }

        // This method is called if any (OPS defined) Media Event is accourd
        private void _client_MediaDataReceived(object sender, Model.MediaPacketEventArgs e)
        {
            CallAudioHandler callAudioHandler;
            if(_audioHandlers.TryGetValue(e.ChannelId, out callAudioHandler))
            {
                callAudioHandler.OnMediaPacketReceived((AudioType)e.CodecType, e.Data);
            }

            CallVideoHandler callVideoHandler;
            if(_videoHandlers.TryGetValue(e.ChannelId, out callVideoHandler))
            {
                callVideoHandler.OnMediaPacketReceived((VideoType)e.CodecType, e.Data);
            }
        }

        // This method is called if a new DTMF is received
        private void CallDtmfReceived(object sender, VoIPEventArgs<DtmfInfo> e)
        {
            // The sender is cast to IPBXCall, so this handler relies on being attached only to PBX
            // calls. The signal enum is cast from the PBX type to the SDK model type.
            string callId = ((IPBXCall)sender).CallID;
            Client.OnCallDtmfReceived(new Model.Call.DtmfInfo(_extension.ExtensionID, callId, (Model.Call.DtmfNamedEvents)e.Item.Signal.Signal, e.Item.Signal.Duration));
        }

        // This method is called if a new DTMF is sent
        private void CallDtmfStarted(object sender, VoIPEventArgs<DtmfInfo> e)
        {
            string callId = ((IPBXCall)sender).CallID;
            Client.OnCallDtmfStarted(new Model.Call.DtmfInfo(_extension.ExtensionID, callId, (Model.Call.DtmfNamedEvents)e.Item.Signal.Signal, e.Item.Signal.Duration));
        }

        // This method is called if a new Audio  Connection is requested 
        private void _client_CallAudioConnectRequest(object sender, Model.Call.CallMediaConnectedEventArgs e)
        {
            ICall call;
            // A handler is created only for a known call. TryAdd keeps the existing handler if the
            // channel ID is already in use, and the newly built handler is then not stored.
            if (_createdCalls.TryGetValue(e.CallId, out call))
            {
                _audioHandlers.TryAdd(e.ChannelId, new CallAudioHandler(Client, e.ChannelId, e.Direction, call));
            }
        }

        // This method is called if a new Video Connection is requested 
        private void Client_CallConnectVideoRequest(object sender, Model.Call.CallMediaConnectedEventArgs e)
        {
            ICall call;
            if (_createdCalls.TryGetValue(e.CallId, out call))
            {
                _videoHandlers.TryAdd(e.ChannelId, new CallVideoHandler(Client, e.ChannelId, e.Direction, call));
            }
        }

        // This method is called if a Media Disconnection is requested
        private void _client_MediaDisconnectRequest(object sender, MediaDisconnectedEventArgs e)
        {
            CallAudioHandler callAudioHandler;
            if (_audioHandlers.TryRemove(e.ChannelId, out callAudioHandler))
            {
                callAudioHandler.Dispose();
            }

            CallVideoHandler callVideoHandler;
            if (_videoHandlers.TryRemove(e.ChannelId, out callVideoHandler))
            {
                callVideoHandler.Dispose();
            }

        }

        // Handles a new Stop DTMF, received from the SDK Client
        private void Client_DTMFSignalStopped(object sender, Model.Call.DtmfInfo e)
        {
            ICall call;
            if (_createdCalls.TryGetValue(e.CallId, out call))
            {
                // The SDK DTMF value is cast straight to the PBX enum, so both enums must keep the
                // same numbering.
                call.StopDTMFSignal((DtmfNamedEvents)e.Dtmf);
            }
        }

        // Handles a new Start DTMF, received from the SDK Client
        private void Client_DTMFSignalStarted(object sender, Model.Call.DtmfInfo e)
        {
            ICall call;
            if (_createdCalls.TryGetValue(e.CallId, out call))
            {
                call.StartDTMFSignal((DtmfNamedEvents)e.Dtmf);
            }
        }

        // This method is called if a Call state change is triggered
        private void CallOnCallStateChanged(object sender, CallStateChangedArgs e)
        {
            // A ringing state on an incoming call goes to OnIncomingCall. Every other state,
            // including ringing on an outgoing call, goes to OnCallStateChanged, so the client
            // learns of an incoming call through a different callback.
            IPBXCall call = (IPBXCall)sender;
            bool isIncoming = false;
            if (e.State.IsRinging() && call.IsIncoming)
            {
                isIncoming = true;
            }

            // handle the OtherExtensionId property
            string otherExtensionId = string.Empty;
            IBaseCall otherCall = _callManager.SessionContainer.GetOtherCall(call);
            if (otherCall != null)
            {
                otherExtensionId = otherCall.Owner.ExtensionID;
            }

            var callStateInfo = new Model.Call.CallStateInfo(_extension.ExtensionID, call.CallID, e.State, otherExtensionId);

            if (isIncoming)
            {
                Client.OnIncomingCall(callStateInfo);
            }
            else
            {
                Client.OnCallStateChanged(callStateInfo);
            }

            // if the call ended, than remove is from the created objects
            if (e.State.IsCallEnded())
            {
                // Only the call entry and its event subscriptions are removed here. The call's
                // media handlers stay until the client asks for a disconnect or Dispose runs.
                RemoveCall(call.CallID);
            }
        }

        // Handles a new Call Action, received from the SDK Client
        public void OnCallActionRequest(Model.Call.CallActionInfo callActionInfo)
        {
            ICall call;
            if (_createdCalls.TryGetValue(callActionInfo.CallId, out call))
            {
                switch (callActionInfo.CallAction)
                {
                    case Model.Call.CallAction.Start:
                        _callManager.RouteCall((IPBXCall)call);
                        break;
                    case Model.Call.CallAction.Accept:
                        call.Answer();
                        break;
                    case Model.Call.CallAction.Hangup:
                        call.HangUp();
                        break;
                    case Model.Call.CallAction.Reject:
                        call.Reject();
                        break;
                    case Model.Call.CallAction.Hold:
                        call.Hold();
                        break;
                    case Model.Call.CallAction.Unhold:
                        call.Unhold();
                        break;
                    case Model.Call.CallAction.BlindTransfer:
                        // ExtraParam is passed on as the blind transfer target.
                        call.BlindTransfer(callActionInfo.ExtraParam);
                        break;
                    case Model.Call.CallAction.AttendedTransfer:
                        ICall transferToCall;
                        // For an attended transfer, ExtraParam is read as the ID of a second
                        // stored call. If that ID is unknown, the transfer is silently skipped.
                        if (_createdCalls.TryGetValue(callActionInfo.ExtraParam, out transferToCall))
                        {
                            call.AttendedTransfer(transferToCall);
                        }
                        break;
                }
            }
        }

        // This method removes call if exists
        private void RemoveCall(string callId)
        {
            ICall call;
            // TryRemove makes this idempotent, so a second ended-state event for the same call
            // does not unsubscribe twice.
            if (_createdCalls.TryRemove(callId, out call))
            {
                UnsubscribeCallEvents(call);
            }
        }

        // Handles a new send SMS request, received from the SDK Client
        private void Client_SendSMSRequest(object sender, SMSMessageInfo e)
        {
            // Every client instance may receive the same request, so only the instance whose
            // extension ID matches handles it.
            if (e.ExtensionId != _extension.ExtensionID)
            {
                return;
            }

            // adapt the header id, so that it is also produced by the OPS API
            SMSMessage message = e.SmsMessage;
            SmsMessage pbxMessage = new SmsMessage(
                message.MessageId,
                _extension,
                message.Sender,
                message.Recipient,
                message.Content);

            // The message is queued before it is logged, so the log entry is written whatever the
            // queue result.
            var enqueueResult = _pbxMessageManager.EnqueueMessage(pbxMessage);

            IApiExtension apiExtension = _extension as IApiExtension;
            if (apiExtension != null)
            {
                apiExtension.LogSendMessage(pbxMessage, "SDK client");
            }

            // A message that nothing routes has no destination: it is answered as failed.
            e.Result = new RoutingResult(enqueueResult.Destination == null ? null : enqueueResult.Destination.ExtensionID, enqueueResult.Status == ResultStatus.Accepted ? RoutingState.DestinationAccepted : RoutingState.DestinationNotFound);

            if (enqueueResult.Status != ResultStatus.Accepted && apiExtension != null)
            {
                apiExtension.LogSendMessageFailed();
            }

            // The result is set on the same event object before it is passed back, so the client
            // reads the routing outcome from e.Result.
            Client.OnSMSRouted(e);
        }

        // Handles a new send E-Mail request, received from the SDK Client
        private void Client_SendEmailRequest(object sender, EmailMessageInfo e)
        {
            // Follows the same steps as the SMS handler, with the subject also copied into the PBX
            // e-mail.
            if (e.ExtensionId != _extension.ExtensionID)
            {
                return;
            }

            // adapt the header id, so that it is also produced by the OPS API
            EmailMessage message = e.EmailMessage;
            VeltaBex.Message.Email.EmailMessage pbxMessage = new VeltaBex.Message.Email.EmailMessage(
                message.MessageId,
                _extension,
                message.Sender,
                message.Recipient,
                message.Content,
                message.Subject);

            var enqueueResult = _pbxMessageManager.EnqueueMessage(pbxMessage);

            IApiExtension apiExtension = _extension as IApiExtension;
            if (apiExtension != null)
            {
                apiExtension.LogSendMessage(pbxMessage, "SDK client");
            }

            // A message that nothing routes has no destination: it is answered as failed.
            e.Result = new RoutingResult(enqueueResult.Destination == null ? null : enqueueResult.Destination.ExtensionID, enqueueResult.Status == ResultStatus.Accepted ? RoutingState.DestinationAccepted : RoutingState.DestinationNotFound);

            if (enqueueResult.Status != ResultStatus.Accepted && apiExtension != null)
            {
                apiExtension.LogSendMessageFailed();
            }

            // As with SMS, the client gets back the request object with e.Result filled in.
            Client.OnEmailRouted(e);
        }

        // This method is called if a new Message is received to the SDK Client
        public void OnMessageReceived(Ozeki.VoIP.Message message)
        {
            if (message is SubmitMessage)
            {
                SubmitMessage submitMessage = (SubmitMessage)message;
                Client.OnMessageSubmitted(new Model.Message.MessageInfo(
                    _extension.ExtensionID,
                    new Model.Message.MessageResultEventArgs(
                        submitMessage.CallbackId,
                        submitMessage.Status)
                    ));
            }
            else if (message is DeliveryMessage)
            {
                DeliveryMessage deliveryMessage = (DeliveryMessage)message;
                Client.OnMessageDelivered(new Model.Message.MessageInfo(
                    _extension.ExtensionID,
                    new Model.Message.MessageResultEventArgs(
                        deliveryMessage.CallbackId,
                        deliveryMessage.Status)
                    ));
            }
            else if (message is SmsMessage)
            {
                SmsMessage smsMessage = (SmsMessage)message;
                // The SDK message is built with the recipient, content and sender in the order its
                // constructor is called with here.
                Client.OnMessageReceived(new SMSMessageInfo(_extension.ExtensionID, new SMSMessage(smsMessage.Recipient, smsMessage.Content, smsMessage.Sender)));
            }
        }
        
        /// <summary>
        /// The client is told first, and its handlers are detached afterwards in Dispose.
        /// </summary>
        public void Disconnect()
        {
            Client.OnDisconnect(new APIExtensionInfo(_extension.ExtensionID));
            Dispose();
        }

        /// <summary>
        /// Incoming calls to the extension are stored and subscribed the same way as created ones,
        /// so the client can act on them by call ID. A call ID that is already stored is not
        /// subscribed a second time.
        /// </summary>
        public void OnCalled(IPBXCall call, IncomingCallParams callParams)
        {
            if (_createdCalls.TryAdd(call.CallID, call))
            {
                SubscribeCallEvents(call);
            }
        }

        internal void Dispose()
        {
            // Exchange sets the flag and returns the old value in one atomic step, so only the
            // first of several concurrent callers gets past this check.
            if (Interlocked.Exchange(ref disposed, 1) != 0)
            {
                return;
            }

            Client.MediaDataReceived -= _client_MediaDataReceived;
            Client.CallConnectAudioRequest -= _client_CallAudioConnectRequest;
            Client.CallConnectVideoRequest -= Client_CallConnectVideoRequest;
            Client.MediaDisconnectRequest -= _client_MediaDisconnectRequest;
            Client.DTMFSignalStarted -= Client_DTMFSignalStarted;
            Client.DTMFSignalStopped -= Client_DTMFSignalStopped;
            Client.SendEmailRequest -= Client_SendEmailRequest;
            Client.SendSMSRequest -= Client_SendSMSRequest;

            // Each hang-up is wrapped separately, so one failing call does not stop the rest from
            // being hung up. A ConcurrentDictionary can be enumerated while entries are removed,
            // so the loop can continue if a hang-up's ended state removes that call from the map.
            foreach (ICall call in _createdCalls.Values)
            {
                try
                {
                    call.HangUp();
                }
                // ReSharper disable once EmptyGeneralCatchClause
                catch
                {

                }
            }

            // The handlers are disposed but left in their maps.
            foreach (var callAudioHandler in _audioHandlers)
            {
                callAudioHandler.Value.Dispose();
            }

            foreach (var callVideoHandler in _videoHandlers)
            {
                callVideoHandler.Value.Dispose();
            }
        }
    }
}
