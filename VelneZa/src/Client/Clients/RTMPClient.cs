/*
 * Adapts one remote RTMP-style client connection into a PBX webphone extension, in two directions.
 * The methods in the "Incoming" region turn PBX-side notifications into named remote calls through
 * client.InvokeMethod, while the Internal* methods raise this class's events so subscribers can
 * act on requests. Call setup goes through call handlers: InternalCallRequest runs dial-plan,
 * permission and media checks before starting an OutgoingCallHandler, and OnCalled starts an
 * IncomingCallHandler. Both kinds of handler are kept in a shared concurrent set until they report
 * Completed. SecurityToken is shared state whose Allow* flags gate outgoing calls, incoming calls
 * and relayed extension messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using log4net;
using Ozeki.MediaGateway;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Extensions;
using Ozeki.VoIP.PBX.Services;
using VelneZa.CallHandlers;
using VelneZa.Client.Auth;
using VelneZa.Client.Call;
using VelneZa.Info;
using VelneZa.Info.Session;
using VelneZa.Util;
using VeltaBex.Config.SecurityToken;
using VeltaBex.MessageQueue;
using GarmeNia.Concurrent;
using GarmeNia.ServiceLocator;
using GarmeNia.Util;
using VelneZa.Info.CallHistory;
using VelneZa.Info.Extension;
using VelneZa.Info.User;
using VeltaBex.Message.Email;

namespace VelneZa.Client.Clients
{
    class RTMPClient : IWebphoneClient
    {
        /// <summary>
        /// Remote connection: every notification to the remote side goes through its InvokeMethod
        /// as a method name plus arguments, and Close shuts it down.
        /// </summary>
        private IClient client;

        private IPBXCallFactory pbxCallFactory;
        /// <summary>
        /// Used only by SendOfflineMessage, to enqueue email messages.
        /// </summary>
        private IMessageQueueManager pbxMessageManager;

        /// <summary>
        /// Call handlers currently running for this client; each is added just before it starts and
        /// removed by its own Completed callback, and InternalHangUpAllCall stops whatever is in
        /// the set at that moment.
        /// </summary>
        private ConcurrentHashSet<AbstractCallHandler> callHandlers;

                
        /// <summary>
        /// Each of these events is raised only by the matching Internal* method below (or
        /// SendTextMessage for MessageSent), with this client as the sender.
        /// </summary>
        public event EventHandler<VoIPEventArgs<string>> AuthRequest;
        public event EventHandler<CallRequestInfo> CallRequest;
        public event EventHandler<DtmfInfo> SendDTMF;
        public event EventHandler<VoIPEventArgs<string>> StreamPlayingStarted;

        public event EventHandler<VoIPEventArgs<string>> AcceptCall;
        public event EventHandler<VoIPEventArgs<string>> RejectCall;
        public event EventHandler<VoIPEventArgs<string>> HangUpCall;
        public event EventHandler<RedirectionInfo> TransferCall;         
        public event EventHandler<VoIPEventArgs<string>> Hold;
        public event EventHandler<VoIPEventArgs<string>> Unhold; 

        public event EventHandler<MessageInfo> MessageSent;
        public event EventHandler<VoIPEventArgs<Tuple<string, string>>> CallSetupRequestReceived;
        public event EventHandler<AsObjectArgs> CallHistoryInfoRequestReceived;
        public event EventHandler<AsObjectArgs> GetAddressbookInfoRequestReceived;
        public event EventHandler GetAddressbookProvidersRequestReceived; 
        public event EventHandler<SessionStateModificationInfo> SessionStateModificationRequestReceived;
        public event EventHandler SessionQueryRequestReceived;
        public event EventHandler<VoIPEventArgs<Tuple<string, string>>> SendMessageRequestReceived;
        public event EventHandler<VoIPEventArgs<String>> StartListenRequestReceived;
        
        public event EventHandler<VoIPEventArgs<string>> GetExtensionStatusRequestReceived;
        public event EventHandler<VoIPEventArgs<string>> GetExtensionInfoRequestReceived;
        public event EventHandler GetUserInfosRequestReceived;
        public event EventHandler GetExtensionInfosRequestReceived;

        public event EventHandler<VoIPEventArgs<ClientState>> ClientStateChanged;

        public event EventHandler<VoIPEventArgs<string>> StreamPublicationCompleted;


        /// <summary>
        /// Starts as a freshly constructed token and is replaced via SetSecurityToken;
        /// InternalCallRequest, OnCalled and OnMessageReceived read its Allow* flags on every call.
        /// </summary>
        public SecurityToken SecurityToken { get; private set; }

        /// <summary>
        /// When phoneNumber is null, a generated id becomes both the ExtensionID and the suffix of
        /// the logger name; the state starts as Online.
        /// </summary>
        public RTMPClient(IClient client, AsObject properties, string phoneNumber = null)
        {
            this.client = client;
            Properties = properties;

            RemoteAddress = client.RemoteAddress.Split(':')[0];
            if (phoneNumber == null)
            {
                phoneNumber = UniqueIdGenerator.GenerateId();
            }
            // For example, phone number "1001" gives the logger name "Extension.Webphone.1001".
            Logger = LogManager.GetLogger("Extension.Webphone." + phoneNumber); 
            CreationDate = DateTime.Now;
            ClientState = ClientState.Online;
            SecurityToken = new SecurityToken();

            ExtensionID = phoneNumber;

            callHandlers = new ConcurrentHashSet<AbstractCallHandler>();

            // Both services are resolved once, here, so they must already be registered with the
            // ServiceLocator when a client is constructed.
            pbxCallFactory = ServiceLocator.GetService<IPBXCallFactory>();
            pbxMessageManager = ServiceLocator.GetService<IMessageQueueManager>();
        }

        public string RemoteAddress { get; private set; }
        public DateTime CreationDate { get; private set; }
        public ILog Logger { get; private set; }
        public AsObject Properties { get; private set; }
        
        #region Incoming functions

        public void SetSecurityToken(SecurityToken token)
        {
            this.SecurityToken = token;
        }

        public void NotifyCallStateChanged(CallStateInfo callStateInfo)
        {
            // Sends the call id, the call state and the extra info as three positional arguments
            // to the remote method "notifyCallStateChanged".
            client.InvokeMethod("notifyCallStateChanged", callStateInfo.CallId, callStateInfo.CallState, callStateInfo.Info); 
        }

        public void NotifyTransferStateChanged(CallTransferStateInfo transferStateInfo)
        {
            client.InvokeMethod("notifyCallTransferStateChanged", transferStateInfo.CallId, transferStateInfo.TransferState);
        }

        /// <summary>
        /// Tells the remote side about another extension's state change; the change of this client
        /// itself and extensions that are not IWebphoneClient produce no remote call.
        /// </summary>
        public void NotifyClientStateChanged(IExtension client)
        {
            if (this.Equals(client))
                return;

            if (client is IWebphoneClient)
            {
                IWebphoneClient webphoneClient = (IWebphoneClient)client;
                var clientObj = new AsObject();
                clientObj.Add("PhoneNumber", webphoneClient.ExtensionID);

                if (client is IWebphoneClient)
                {
                    var properties = ((IWebphoneClient)client).Properties;

                    // DisplayName carries the extension id, not a separate name.
                    clientObj.Add("DisplayName", webphoneClient.ExtensionID);
                    // The enum name is upper-cased, e.g. Online is sent as "ONLINE".
                    clientObj.Add("ClientState", webphoneClient.ClientState.ToString().ToUpper());

                    if (properties != null)
                    {
                        foreach (var property in properties.GetProperties())
                        {
                            // A property whose Add throws is skipped and the remaining properties
                            // are still copied.
                            try
                            {
                                // The "Password" property is never copied to other clients.
                                if (property.Key != "Password")
                                    clientObj.Add(property.Key, property.Value);
                            }
                            catch
                            {
                            }
                        }
                    }
                }

                this.client.InvokeMethod("clientStateChanged", clientObj);
            }
        }

        public ClientState ClientState { get; private set; }

        /// <summary>
        /// Granted and denied results both go to "authResponseReceived"; the remote side tells them
        /// apart by the State value, "ACCESS_GRANTED" or "ACCESS_DENIED".
        /// </summary>
        public void AccessGranted(SecurityToken token, string authId)
        {
            var asToken = new AsObject();
            asToken.Add("Authorization", token.ToAsObject());
            asToken.Add("AuthId", authId);
            asToken.Add("PhoneNumber", this.ExtensionID);
            asToken.Add("State", "ACCESS_GRANTED");

            client.InvokeMethod("authResponseReceived", asToken);
        }

        public void AccessDenied(AccessDenialReason accessDenialReason)
        {
            var asDeny = new AsObject();
            // The reason is sent as the enum member's name.
            asDeny.Add("Reason", accessDenialReason.ToString());
            asDeny.Add("State", "ACCESS_DENIED");

            client.InvokeMethod("authResponseReceived", asDeny);
        }

        public void NotifyIncomingCall(string callId, string callerId, string callerDisplayName, MediaType mediaType, string transferer)
        {
            client.InvokeMethod("incomingCall", callId, callerId, callerDisplayName, mediaType, transferer);
        }

        public void PublishStream(string remoteParty, string streamName)
        {
            client.InvokeMethod("publishStream", remoteParty, streamName); 
        }

        public void PlayStream(string remoteParty, string streamName, string remoteClientId)
        {
            client.InvokeMethod("playStream", remoteParty, streamName, remoteClientId);
        }

        /// <summary>
        /// 0 while open, 1 once Close has run.
        /// </summary>
        int closed;

        public void Close()
        {
            // Exchange sets the flag and returns its previous value in one atomic step, so only
            // the first caller, even among concurrent ones, reaches client.Close.
            if (Interlocked.Exchange(ref closed, 1) != 0)
                return;

            client.Close();
        }

        public void DtmfStarted(string callId, string dtmfSignal)
        {
            client.InvokeMethod("dtmfStarted", callId, dtmfSignal);
        }

        public void DtmfStopped(string callId, string dtmfSignal)
        {
            client.InvokeMethod("dtmfStopped", callId, dtmfSignal);
        }

        /// <summary>
        /// Also used inside this class to report refused calls from InternalCallRequest and
        /// OnCalled.
        /// </summary>
        public void ErrorOccured(ErrorInfo info)
        {
            AsObject errorObj = info.ToAsObject();
            client.InvokeMethod("errorOccured", errorObj);
        }

        public void MessageReceived(string callId, string message)
        {
            client.InvokeMethod("messageReceived", callId, message);
        }

        public void SendCallHistoryInfoResult(CallHistoryInfo info)
        {
            var infoObj = info.ToAsObject();

            client.InvokeMethod("callHistoryInfoReceived", infoObj);
        }

        public void SendAddressbookInfoResult(VelneZa.Info.Addressbook.AddressbookInfo info)
        {
            var infoObj = info.ToAsObject();

            client.InvokeMethod("addressbookInfoReceived", infoObj);
        }

        public void SendAddressbookProvidersResult(VelneZa.Info.Addressbook.AddressbookProviderInfo info)
        {
            var infoObj = info.ToAsObject();

            client.InvokeMethod("addressbookProvidersInfoReceived", infoObj);
        }

        public void SessionCreated(SessionInfo info)
        {
            var infoObj = info.ToAsObject();

            client.InvokeMethod("sessionCreated", infoObj);
        }

        public void SessionStateChanged(string sessionId, string previousSessionState, string currentSessionState)
        {
            client.InvokeMethod("sessionStateChanged", sessionId, previousSessionState, currentSessionState);
        }

        public void SessionClosed(string sessionId)
        {
            client.InvokeMethod("sessionClosed", sessionId);
        }

        public void StartListenRequestFullfilled(string sessionId, string streamName)
        {
            client.InvokeMethod("startListenRequestFullfilled", sessionId, streamName);
        }

        public void ExtensionRemoved(string extensionId)
        {
            client.InvokeMethod("extensionRemoved", extensionId);
        }

        public void ExtensionStatusReceived(string extensionId, string extensionStatus, string detailedExtensionStatus)
        {
            client.InvokeMethod("extensionStatusReceived", extensionId, extensionStatus, detailedExtensionStatus);
        }

        public void ExtensionInfoReceived(string extensionId, ExtensionInfo info)
        {
            client.InvokeMethod("extensionInfoReceived", extensionId, info.ToAsObject());
        }

        public void UserInfoReceived(string username, UserInfo info)
        {
            var infoObj = info.ToAsObject();

            client.InvokeMethod("userInfoReceived", username, infoObj);
        }

        public void UserRemoved(string username)
        {
            client.InvokeMethod("userRemoved", username);
        }

        #endregion

        #region Outgoing functions

        /// <summary>
        /// Each Internal* method copies the event delegate into a local before the null check, so
        /// an unsubscribe on another thread between the check and the invocation cannot leave a
        /// null delegate to call.
        /// </summary>
        public void InternalMessageRequestReceived(VoIPEventArgs<Tuple<string, string>> e)
        {
            var handler = SendMessageRequestReceived;
            if (handler != null) handler(this, e);
        }

        public void InternalCallSetupRequestReceived(VoIPEventArgs<Tuple<string, string>> e)
        {
            var handler = CallSetupRequestReceived;
            if (handler != null) handler(this, e);
        }

        public void InternalUserInfosRequestReceived(EventArgs e)
        {
            var handler = GetUserInfosRequestReceived;
            if (handler != null) handler(this, e);
        }

        public void InternalExtensionInfosRequestReceived(EventArgs e)
        {
            var handler = GetExtensionInfosRequestReceived;
            if (handler != null) handler(this, e);
        }

        public void InternalExtensionInfoRequestReceived(VoIPEventArgs<string> e)
        {
            var handler = GetExtensionInfoRequestReceived;
            if (handler != null) handler(this, e);
        }

        public void InternalExtensionStatusRequestReceived(VoIPEventArgs<string> e)
        {
            var handler = GetExtensionStatusRequestReceived;
            if (handler != null) handler(this, e);
        }

        public void InternalStartListenRequestReceived(VoIPEventArgs<string> e)
        {
            var handler = StartListenRequestReceived;
            if (handler != null) handler(this, e);
        }

        public void InternalStateModificationRequestReceived(SessionStateModificationInfo e)
        {
            var handler = SessionStateModificationRequestReceived;
            if (handler != null) handler(this, e);
        }

        public void InternalSessionQueryRequestReceived()
        {
            var handler = SessionQueryRequestReceived;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public void InternalCallHistoryInfoRequestReceived(AsObjectArgs e)
        {
            var handler = CallHistoryInfoRequestReceived;
            if (handler != null) handler(this, e);
        }

        public void InternalGetAddressbookRequestReceived(AsObjectArgs e)
        {
            var handler = GetAddressbookInfoRequestReceived;
            if (handler != null) handler(this, e);
        }

        public void InternalGetAddressbookProvidersRequestReceived()
        {
            var handler = GetAddressbookProvidersRequestReceived;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public void InternalAuthRequest(string pass)
        {
            var handler = AuthRequest;
            // The password is wrapped in VoIPEventArgs and handed to AuthRequest subscribers;
            // nothing is checked here.
            if (handler != null) handler(this, new VoIPEventArgs<string>(pass));
        }

        public void InternalStreamPublicationCompleted(string streamName)
        {
            var handler = StreamPublicationCompleted;
            if (handler != null) handler(this, new VoIPEventArgs<string>(streamName));
        }

        /// <summary>
        /// Runs three checks in order, dial-plan reachability, outgoing-call permission and media
        /// type; the first one that fails sends an ErrorInfo with code "CLOSECALL" and the
        /// request's call id to the remote side and returns without creating a handler.
        /// </summary>
        public void InternalCallRequest(CallRequestInfo callRequestInfo)
        {
            bool isInternalCall;
            // The resolver also reports through isInternalCall whether the target counts as
            // internal, which selects the permission flag checked next.
            bool isAvailable = DialPlanResolver.Instance.CanCallOtherParty(this, this.ExtensionID, callRequestInfo.PhoneNumber, out isInternalCall);

            if (!isAvailable)
            {
                ErrorOccured(new ErrorInfo(
                    String.Format("Call start failed: phoneNumber {0} is not available. id: {1}", callRequestInfo.PhoneNumber, callRequestInfo.CallId),
                    "CLOSECALL",
                    callRequestInfo.CallId));
                return;
            }

            // For example, an internal target with AllowInternalOutgoingCalls false fails here,
            // and so does an external target with AllowExternalOutgoingCalls false.
            if ((isInternalCall && !this.SecurityToken.AllowInternalOutgoingCalls) ||
                (!isInternalCall && !this.SecurityToken.AllowExternalOutgoingCalls))
            {
                ErrorOccured(new ErrorInfo(
                    String.Format("Authorization failed: cannot start call to {0}", callRequestInfo.PhoneNumber),
                    "CLOSECALL",
                    callRequestInfo.CallId));
                return;
            }

            // Text-only calls are refused even when the number is reachable and allowed.
            if (callRequestInfo.MediaType == MediaType.Text)
            {
                ErrorOccured(new ErrorInfo("Call start with text is not available", "CLOSECALL", callRequestInfo.CallId));
                return;
            }

            var callHandler = new OutgoingCallHandler(this, callRequestInfo);
            // The handler is added to the set and its Completed subscription attached before
            // Start, so a call that completes during Start is still removed from the set.
            callHandlers.TryAdd(callHandler);

            callHandler.Completed += (sender, e) => {
                this.callHandlers.TryRemove(callHandler);
            };

            // DTMF events from the outgoing call are forwarded to the remote side, with the signal
            // converted to its string form.
            callHandler.DtmfStarted += (sender, e) => {
                this.DtmfStarted(e.CallId, e.DTMFSignal.ToString());
            };
            callHandler.DtmfStopped += (sender, e) => {
                this.DtmfStopped(e.CallId, e.DTMFSignal.ToString());
            };

            callHandler.Start();
        }

        public void InternalAcceptCall(string callId)
        {
            var handler = AcceptCall;
            if (handler != null) handler(this, new VoIPEventArgs<string>(callId));
        }

        public void InternalHangUpCall(string callId)
        {
            var handler = HangUpCall;
            if (handler != null) handler(this, new VoIPEventArgs<string>(callId));
        }

        public void InternalRejectCall(string callId)
        {
            var handler = RejectCall;
            if (handler != null) handler(this, new VoIPEventArgs<string>(callId));
        }

        public void InternalDtmfSending(DtmfInfo dtmfInfo)
        {
            var handler = SendDTMF;
            if (handler != null) handler(this, dtmfInfo);
        }

        /// <summary>
        /// The new state is stored before the event is raised, so subscribers that read ClientState
        /// see the value they are notified about.
        /// </summary>
        public void InternalNotifyClientStateChanged(ClientState state)
        {
            this.ClientState = state;
            var handler = ClientStateChanged;
            if (handler != null) handler(this, new VoIPEventArgs<ClientState>(state));
        }

        /// <summary>
        /// Stops every call handler present in the set during enumeration; removing them is left to
        /// their Completed callbacks.
        /// </summary>
        public void InternalHangUpAllCall()
        {
            foreach (var callHandler in callHandlers)
            {
                callHandler.Stop();
            }
        }
        
        public void InternalRedirectCall(string callId, string dial)
        {
            // Packs the call id and the dial target into a RedirectionInfo for TransferCall
            // subscribers.
            var redirectionInfo = new RedirectionInfo(callId, dial);
            var handler = TransferCall;
            if (handler != null) handler(this, redirectionInfo);
        }
        
        public void InternalStreamPlayingStarted(string streamName)
        {
            var handler = StreamPlayingStarted;
            if (handler != null) handler(this, new VoIPEventArgs<string>(streamName));
        }

        /// <summary>
        /// Messages are dropped without notice when AllowMessageSending is false; otherwise the
        /// source extension id, sender, recipient and content are forwarded as four arguments.
        /// </summary>
        public void OnMessageReceived(Message message)
        {
            if (!this.SecurityToken.AllowMessageSending)
                return;

            this.client.InvokeMethod("extensionMessageReceived", message.Source.ExtensionID, message.Sender, message.Recipient, message.Content);
        }

        #endregion

        #region ICallable implementation

        public string ExtensionID { get; private set; }

        /// <summary>
        /// Does not talk to the remote side; it only raises MessageSent with the call id and text.
        /// </summary>
        public void SendTextMessage(string callId, string message)
        {
            var handler = MessageSent;
            if (handler != null) handler(this, new MessageInfo(callId, message));
        }

        #endregion

        #region IUser implementation

        /// <summary>
        /// Constant type name reported for every instance.
        /// </summary>
        public string Type { get { return "Webphone"; } }

        /// <summary>
        /// Incoming PBX calls are refused when AllowIncomingCalls is false: an error without code
        /// or call id goes to the remote side and the PBX call is rejected before any handler
        /// exists.
        /// </summary>
        public void OnCalled(IPBXCall call, IncomingCallParams callParams)
        {
            if (!this.SecurityToken.AllowIncomingCalls)
            {
                ErrorOccured(new ErrorInfo(String.Format("Authorization failed: cannot accept incoming call from {0}.", call.DialInfo.CallerID), null, null));
                call.Reject();
                return;
            }

            // Tracked in the same set as outgoing handlers and removed on Completed; unlike
            // outgoing calls, no DTMF events are hooked up here.
            var callHandler = new IncomingCallHandler(this, call);
            callHandlers.TryAdd(callHandler);

            callHandler.Completed += (sender, e) =>
            {
                this.callHandlers.TryRemove(callHandler);
            };

            callHandler.Start();
        }

        public Account Account { get; protected set; }
                
        #endregion

        public void SendOfflineMessage(EmailMessage email)
        {
            // Hands the email to the message queue manager with null as the second argument.
            pbxMessageManager.EnqueueMessage(email, null);
        }

        public void InternalHold(string callId)
        {
            // Hold and Unhold only raise their events with the call id; the actual hold handling
            // is left to subscribers.
            var handler = Hold;
            if (handler != null) handler(this, new VoIPEventArgs<string>(callId));
        }
        
        public void InternalUnhold(string callId)
        {
            var handler = Unhold;
            if (handler != null) handler(this, new VoIPEventArgs<string>(callId));
        }
    }
}
