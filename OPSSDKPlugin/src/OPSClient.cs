/*
 * Wraps one network client and translates between it and the rest of the plugin. Outgoing traffic
 * goes through the public methods, most of which pass a remote method name and a payload to the
 * private Invoke. Invoke forwards nothing until OnLoginResponse has stored a true result. The
 * login, API-mismatch and set-configuration responses and media data skip that gate and reach the
 * client directly. Incoming traffic arrives two ways: the client's Disconnected and
 * MediaDataReceived events are re-raised with this object as sender, and each private request
 * method raises one public event for the plugin's handlers.
 */
using System;
using System.Net;

using OPSSDKCommon;
using OPSSDKCommon.Model;
using VeltaBex.GUI.User;
using OPSSDKCommon.Model.Addressbook;
using OPSSDKCommon.Model.Call;
using OPSSDKCommon.Model.CallHistory;
using OPSSDKCommon.Model.Config;
using OPSSDKCommon.Model.Extension;
using OPSSDKCommon.Model.Message;
using OPSSDKCommon.Model.Route;
using OPSSDKCommon.Model.Session;
using OPSSDKCommon.Model.User;
using UserConfig = VeltaBex.GUI.User.UserConfig;

namespace OPSSDKPlugin
{
    class OPSClient
    {
        /// <summary>
        /// The wrapped transport, fixed at construction; every outbound call, media packet,
        /// remote-endpoint read and Close goes to it.
        /// </summary>
        private readonly IClient client;

        /// <summary>
        /// currentUser is set only by UserLoggedIn, which also sets _currentUser, the field behind
        /// the CurrentUser property.
        /// </summary>
        private UserConfig currentUser = null;
        /// <summary>
        /// Gate for Invoke: false from construction until OnLoginResponse(true), and set back to
        /// false by OnLoginResponse(false). While it is false, calls routed through Invoke are
        /// dropped silently, not queued.
        /// </summary>
        private bool loginResult = false;
        /// <summary>
        /// Set from DateTime.Now whenever a user is stored through UserLoggedIn or the CurrentUser
        /// setter, including the null assignment in Close; until then it holds default(DateTime),
        /// which is DateTime.MinValue.
        /// </summary>
        private DateTime loginDate;

        private UserConfig _currentUser;

        /// <summary>
        /// Gives the client a back-reference to this wrapper through ClientObj and subscribes to
        /// its disconnect and media events before returning, so any packet or disconnect the client
        /// raises afterwards is relayed by this instance.
        /// </summary>
        public OPSClient(IClient client)
        {
            this.client = client;
            this.client.ClientObj = this;
            this.client.Disconnected += client_Disconnected;

            // Attach to any media packets received from the client
            this.client.MediaDataReceived += client_MediaDataReceived;
        }

        /// <summary>
        /// Stores the user in currentUser and in the field behind the CurrentUser property, and
        /// resets the login time.
        /// </summary>
        public void UserLoggedIn(UserConfig user)
        {
            this.currentUser = user;
            this._currentUser = user;
            this.loginDate = DateTime.Now;
        }

        /// <summary>
        /// Returns the wrapped client itself, so calls made on it directly are not subject to the
        /// loginResult gate in Invoke.
        /// </summary>
        public IClient GetNetworkClient()
        {
            return client;
        }

        /// <summary>
        /// Local time of the latest UserLoggedIn call or CurrentUser assignment, or
        /// DateTime.MinValue if neither has run yet.
        /// </summary>
        public System.DateTime GetLoginDate()
        {
            return loginDate;
        }


        public UserConfig CurrentUser
        {
            get { return this._currentUser; }
            // Any assignment, null included, restamps loginDate, so the null written by Close
            // moves the login date to the moment of closing.
            set
            {
                loginDate = DateTime.Now;
                this._currentUser = value;
            }
        }

        /// <summary>
        /// Read from the client on every access rather than cached, so it follows whatever endpoint
        /// the client currently reports.
        /// </summary>
        public IPEndPoint RemoteEndPoint
        {
            get { return this.client.RemoteEndPoint; }
        }

        #region Events

        /// <summary>
        /// Disconnected and MediaDataReceived relay the client's own events; every other event here
        /// is raised only by one of the private request methods further down. None of them is
        /// raised by the public methods, which only send outward.
        /// </summary>
        public event EventHandler<LoginInfo> LoginRequested;
        public event EventHandler<EventArgs> Disconnected;
        public event EventHandler PhoneBookItemsRequested;

        public event EventHandler<CreateCallInfo> CreateCallRequest;
        public event EventHandler<CallActionInfo> CallStateModificationRequest;

        public event EventHandler<CallMediaConnectedEventArgs> CallConnectAudioRequest;
        public event EventHandler<CallMediaConnectedEventArgs> CallConnectVideoRequest;
        public event EventHandler<MediaPacketEventArgs> MediaDataReceived;
        public event EventHandler<DtmfInfo> DTMFSignalStarted;
        public event EventHandler<DtmfInfo> DTMFSignalStopped;

        public event EventHandler<SessionMediaConnectedEventArgs> SessionAudioConnectRequest;
        public event EventHandler<SessionMediaConnectedEventArgs> SessionVideoConnectRequest;

        public event EventHandler<MediaDisconnectedEventArgs> MediaDisconnectRequest;

        public event EventHandler<SessionActionInfo> SessionStateModificationRequest;
        public event EventHandler GetActiveSessionsRequest;

        public event EventHandler<APIExtensionInfo> ApiExtensionConnectionRequest;
        public event EventHandler ExtensionInfosRequested;

        public event EventHandler<SMSMessageInfo> SendSMSRequest;
        public event EventHandler<EmailMessageInfo> SendEmailRequest;

        public event EventHandler<GenericEventArgs<bool>> SetCallRoutingInterceptor;
        public event EventHandler<RouteInfo> RouteInfoReceived;

        public event EventHandler<SetConfigurationInfo> SetConfigsRequest;
        public event EventHandler<QueryModel> GetConfigurationRequest;
        public event EventHandler<CallHistoryRequest> CallHistoryRequest;
        public event EventHandler<AddressbookRequest> AddressbookRequest;

        public event EventHandler<AddressbookProviderRequest> AddressbookProviderRequest;
        public event EventHandler<AddressbookQueryRequest> GetAddressbookEntryByIdResponse;
        public event EventHandler<AddressbookQueryRequest> GetAddressbookEntryCountResponse;
        public event EventHandler<AddressbookRequest> GetAddressbookEntriesResponse;
        public event EventHandler<AddressbookRequest> GetAddressbookEntriesPagedResponse;
        public event EventHandler<AddressbookProvider> SetAddressbookProviderRequest;

        public event EventHandler GetUserInfosRequest;
        public event EventHandler<CallSetupRequest> SetupCallRequest;
        #endregion

        #region public methods

        /// <summary>
        /// Like most public methods below, this only forwards a remote method name and its argument
        /// through Invoke, so it is a silent no-op until a successful login has been reported with
        /// OnLoginResponse.
        /// </summary>
        public void GetDestination(RouteInfo routeInfo)
        {
            this.Invoke("GetDestination", routeInfo);
        }

        public void OnApiExtensionConnectionResponse(APIExtensionInfo extensionInfo)
        {
            this.Invoke("OnApiExtensionConnectionResponse", extensionInfo);
        }

        public void OnExtensionInfosResponse(ExtensionInfoModel extensionInfoModel)
        {
            this.Invoke("OnExtensionInfosResponse", extensionInfoModel);
        }

        public void OnExtensionRemoved(String extensionId)
        {
            this.Invoke("OnExtensionRemoved", extensionId);
        }

        public void OnExtensionAdded(ExtensionInfo extensionInfo)
        {
            this.Invoke("OnExtensionAdded", extensionInfo);
        }

        public void OnExtensionStatusChanged(ExtensionInfo extensionInfo)
        {
            this.Invoke("OnExtensionStatusChanged", extensionInfo);
        }

        public void OnSessionCreated(SessionInfo sessionInfo)
        {
            this.Invoke("OnSessionCreated", sessionInfo);
        }

        public void OnSessionClosed(SessionInfo sessionInfo)
        {
            this.Invoke("OnSessionCompleted", sessionInfo);
        }

        public void OnSessionCompleted(SessionInfo sessionInfo)
        {
            this.Invoke("OnSessionCompleted", sessionInfo);
        }

        public void OnSessionStateChanged(SessionInfo sessionInfo)
        {
            this.Invoke("OnSessionStateChanged", sessionInfo);
        }

        public void OnActiveSessionsResponse(SessionInfos sessionInfos)
        {
            this.Invoke("OnActiveSessionsResponse", sessionInfos);
        }

        public void OnCallCreated(CreateCallInfo callInfo)
        {
            this.Invoke("OnCallCreated", callInfo);
        }

        public void OnCallStateChanged(CallStateInfo callStateInfo)
        {
            this.Invoke("OnCallStateChanged", callStateInfo);
        }

        public void OnCallErrorOccurred(CallErrorInfo callErrorInfo)
        {
            this.Invoke("OnCallErrorOccurred", callErrorInfo);
        }

        public void OnIncomingCall(CallStateInfo callStateInfo)
        {
            this.Invoke("OnIncomingCall", callStateInfo);
        }

        public void OnMessageSubmitted(MessageInfo eventArgs)
        {
            this.Invoke("OnMessageSubmitted", eventArgs);
        }

        public void OnMessageDelivered(MessageInfo messageInfo)
        {
            this.Invoke("OnMessageDelivered", messageInfo);
        }

        public void OnMessageReceived(SMSMessageInfo smsMessageInfo)
        {
            this.Invoke("OnMessageReceived", smsMessageInfo);
        }

        /// <summary>
        /// Media bypasses Invoke and its login gate: channelId, codecType and data pass to the
        /// client unchanged on every call.
        /// </summary>
        public void SendMediaData(int channelId, sbyte codecType, byte[] data)
        {
            // We send the media packets directly through to the network client
            client.SendMediaData(channelId, codecType, data);
        }

        /// <summary>
        /// The remote method names differ from the C# names here: OnCallDtmfStarted sends
        /// OnDtmfStarted and OnCallDtmfReceived sends OnDtmfReceived. A rename on either side must
        /// keep these strings in step.
        /// </summary>
        public void OnCallDtmfStarted(DtmfInfo dtmfInfo)
        {
            this.Invoke("OnDtmfStarted", dtmfInfo);
        }

        public void OnCallDtmfReceived(DtmfInfo dtmfInfo)
        {
            this.Invoke("OnDtmfReceived", dtmfInfo);
        }

        public void OnEncoderChanged(EncoderChangedInfo info)
        {
            this.Invoke("OnEncoderChanged", info);
        }

        public void OnQueryResponse(QueryModel model)
        {
            this.Invoke("OnQueryResponse", model);
        }

        /// <summary>
        /// Calls the client directly rather than through Invoke, so this response is sent even
        /// while loginResult is false.
        /// </summary>
        public void OnSetConfigurationResponse(SetConfigurationInfo configurationInfo)
        {
            this.client.Invoke("OnSetConfigurationResponse", configurationInfo);
        }

        public void OnSMSRouted(SMSMessageInfo e)
        {
            this.Invoke("OnSMSRouted", e);
        }

        public void OnEmailRouted(EmailMessageInfo e)
        {
            this.Invoke("OnEmailRouted", e);
        }

        public void OnDisconnect(APIExtensionInfo apiExtensionInfo)
        {
            this.Invoke("OnDisconnect", apiExtensionInfo);
        }

        /// <summary>
        /// Sent directly and not through Invoke, so an API version mismatch reaches the client even
        /// when no login has succeeded.
        /// </summary>
        public void OnAPIMismatch(string apiVersion)
        {
            this.client.Invoke("OnAPIMismatch", apiVersion);
        }

        /// <summary>
        /// The response is sent directly and before loginResult is updated, so a false result still
        /// reaches the client. After a true result every later Invoke call is forwarded; a later
        /// false result closes the gate again.
        /// </summary>
        public void OnLoginResponse(bool loginResult)
        {
            this.client.Invoke("OnLoginResponse", loginResult);
            this.loginResult = loginResult;
        }

        public void OnCallHistoryResponse(CallHistoryRequest request)
        {
            this.Invoke("OnCallHistoryResponse", request);
        }

        public void OnAddressbookResponse(AddressbookRequest request)
        {
            this.Invoke("OnAddressbookResponse", request);
        }

        public void OnAddressbookProviderResponse(AddressbookProviderRequest request)
        {
            this.Invoke("OnAddressbookProviderRequest", request);
        }

        /// <summary>
        /// The four address book queries send the short remote names GetEntryById, GetEntryCount,
        /// GetEntries and GetEntriesPaged, all under the login gate. The private
        /// GetEntry...Response methods further down raise the GetAddressbook...Response events
        /// using the same request types.
        /// </summary>
        public void GetAddressbookEntryById(AddressbookQueryRequest request)
        {
            this.Invoke("GetEntryById", request);
        }

        public void GetAddressbookEntryCount(AddressbookQueryRequest request)
        {
            this.Invoke("GetEntryCount", request);
        }

        public void GetAddressbookEntries(AddressbookRequest request)
        {
            this.Invoke("GetEntries", request);
        }

        public void GetAddressbookEntriesPaged(AddressbookRequest request)
        {
            this.Invoke("GetEntriesPaged", request);
        }

        /// <summary>
        /// This method and the three user methods after it all go through Invoke, so none of them
        /// reaches the client before a successful login.
        /// </summary>
        public void OnUserInfosResponse(UserInfos infos)
        {
            this.Invoke("OnUserInfosResponse", infos);
        }

        public void OnUserAdded(UserInfo info)
        {
            this.Invoke("OnUserAdded", info);
        }

        public void OnUserModified(UserInfo info)
        {
            this.Invoke("OnUserModified", info);
        }

        public void OnUserRemoved(String username)
        {
            this.Invoke("OnUserRemoved", username);
        }

        #endregion

        #region private methods

        /// <summary>
        /// Each private method below raises one public event with this wrapper as sender, passing
        /// its argument or EventArgs.Empty as the event data. When no handler is attached, the
        /// request is dropped without error. None of them checks loginResult.
        /// </summary>
        private void Login(LoginInfo loginInfo)
        {
            if (LoginRequested != null)
            {
                LoginRequested(this, loginInfo);
            }
        }

        private void GetPhoneBookItems()
        {
            if (PhoneBookItemsRequested != null)
            {
                PhoneBookItemsRequested(this, EventArgs.Empty);
            }
        }

        private void GetExtensionInfos()
        {
            if (ExtensionInfosRequested != null)
            {
                ExtensionInfosRequested(this, EventArgs.Empty);
            }
        }

        private void GetApiExtension(APIExtensionInfo apiExtensionInfo)
        {
            if (ApiExtensionConnectionRequest != null)
            {
                ApiExtensionConnectionRequest(this, apiExtensionInfo);
            }
        }


        private void CreateCall(CreateCallInfo createCall)
        {
            if (CreateCallRequest != null)
            {
                CreateCallRequest(this, createCall);
            }
        }

        private void ModifyCallState(CallActionInfo callActionInfo)
        {
            if (CallStateModificationRequest != null)
            {
                CallStateModificationRequest(this, callActionInfo);
            }
        }

        private void ConnectSessionAudio(SessionMediaConnectedEventArgs args)
        {
            if (SessionAudioConnectRequest != null)
            {
                SessionAudioConnectRequest(this, args);
            }
        }

        private void ConnectSessionVideo(SessionMediaConnectedEventArgs args)
        {
            if (SessionVideoConnectRequest != null)
            {
                SessionVideoConnectRequest(this, args);
            }
        }

        private void DisconnectMedia(MediaDisconnectedEventArgs arg)
        {
            if (MediaDisconnectRequest != null)
            {
                MediaDisconnectRequest(this, arg);
            }
        }

        private void ConnectCallAudio(CallMediaConnectedEventArgs args)
        {
            if (CallConnectAudioRequest != null)
            {
                CallConnectAudioRequest(this, args);
            }
        }

        private void ConnectCallVideo(CallMediaConnectedEventArgs args)
        {
            if (CallConnectVideoRequest != null)
            {
                CallConnectVideoRequest(this, args);
            }
        }

        private void StartDTMFSignal(DtmfInfo dtmfInfo)
        {
            if (DTMFSignalStarted != null)
            {
                DTMFSignalStarted(this, dtmfInfo);
            }
        }

        private void StopDTMFSignal(DtmfInfo dtmfInfo)
        {
            if (DTMFSignalStopped != null)
            {
                DTMFSignalStopped(this, dtmfInfo);
            }
        }


        private void GetActiveSessions()
        {
            if (GetActiveSessionsRequest != null)
            {
                GetActiveSessionsRequest(this, EventArgs.Empty);
            }
        }

        private void ModifySessionState(SessionActionInfo sessionActionInfo)
        {
            if (SessionStateModificationRequest != null)
            {
                SessionStateModificationRequest(this, sessionActionInfo);
            }
        }

        private void SendSMS(SMSMessageInfo info)
        {
            if (SendSMSRequest != null)
            {
                SendSMSRequest(this, info);
            }
        }

        private void SendEmail(EmailMessageInfo info)
        {
            if (SendEmailRequest != null)
            {
                SendEmailRequest(this, info);
            }
        }

        /// <summary>
        /// The flag is wrapped in a GenericEventArgs&lt;bool&gt;, so handlers receive it as event
        /// data rather than as a bare value; enabled=true arrives as a wrapper holding true.
        /// </summary>
        private void SetCallRoutingInterception(bool enabled)
        {
            if (SetCallRoutingInterceptor != null)
            {
                SetCallRoutingInterceptor(this, new GenericEventArgs<bool>(enabled));
            }
        }

        private void OnRouteInfoReceived(RouteInfo routeInfo)
        {
            if (RouteInfoReceived != null)
            {
                RouteInfoReceived(this, routeInfo);
            }
        }

        private void SetConfiguration(SetConfigurationInfo configInfo)
        {
            if (SetConfigsRequest != null)
            {
                SetConfigsRequest(this, configInfo);
            }
        }

        private void GetConfiguration(QueryModel queryModel)
        {
            if (GetConfigurationRequest != null)
            {
                GetConfigurationRequest(this, queryModel);
            }
        }

        private void GetCallHistory(CallHistoryRequest request)
        {
            if (CallHistoryRequest != null)
            {
                CallHistoryRequest(this, request);
            }
        }

        private void GetAddressbook(AddressbookRequest request)
        {
            if (AddressbookRequest != null)
            {
                AddressbookRequest(this, request);
            }
        }

        private void GetAddressbookProviders(AddressbookProviderRequest request)
        {
            if (AddressbookProviderRequest != null)
            {
                AddressbookProviderRequest(this, request);
            }
        }

        private void SetAddressbookProvider(AddressbookProvider provider)
        {
            if (SetAddressbookProviderRequest != null)
            {
                SetAddressbookProviderRequest(this, provider);
            }
        }

        private void GetEntryByIdResponse(AddressbookQueryRequest request)
        {
            if (GetAddressbookEntryByIdResponse != null)
            {
                GetAddressbookEntryByIdResponse(this, request);
            }
        }

        private void GetEntryCountResponse(AddressbookQueryRequest request)
        {
            if (GetAddressbookEntryCountResponse != null)
            {
                GetAddressbookEntryCountResponse(this, request);
            }
        }

        private void GetEntriesResponse(AddressbookRequest request)
        {
            if (GetAddressbookEntriesResponse != null)
            {
                GetAddressbookEntriesResponse(this, request);
            }
        }

        private void GetEntriesPagedResponse(AddressbookRequest request)
        {
            if (GetAddressbookEntriesPagedResponse != null)
            {
                GetAddressbookEntriesPagedResponse(this, request);
            }
        }

        private void GetUserInfos()
        {
            if (GetUserInfosRequest != null)
            {
                GetUserInfosRequest(this, EventArgs.Empty);
            }
        }

        private void SetupCall(CallSetupRequest request)
        {
            if (SetupCallRequest != null)
            {
                SetupCallRequest(this, request);
            }
        }
        #endregion

        /// <summary>
        /// Clears the user through the CurrentUser setter, which also restamps loginDate, and only
        /// then closes the wrapped client.
        /// </summary>
        public void Close()
        {
            this.CurrentUser = null;
            client.Close();
        }

        /// <summary>
        /// Central gate for outbound calls: it returns before touching the client while loginResult
        /// is false, and otherwise chooses the client overload by whether a payload was given.
        /// </summary>
        private void Invoke(string methodName, object param = null)
        {
            if (!loginResult)
            {
                return;
            }

            // A null payload selects the single-argument overload. For example,
            // OnExtensionRemoved(null) reaches the client as Invoke("OnExtensionRemoved") with no
            // parameter rather than with a null one.
            if (param == null)
            {
                this.client.Invoke(methodName);
            }
            else
            {
                this.client.Invoke(methodName, param);
            }
        }

        /// <summary>
        /// Re-raised with this wrapper as sender instead of the network client, so listeners see
        /// the same sender as for every other event; the packet arguments are passed on unchanged.
        /// </summary>
        private void client_MediaDataReceived(object sender, MediaPacketEventArgs e)
        {
            // Bubble media packet up to listeners
            if (MediaDataReceived != null)
            {
                MediaDataReceived(this, e);
            }
        }
        
        /// <summary>
        /// Replaces both the sender and the client's EventArgs, so handlers get this wrapper and
        /// EventArgs.Empty whatever the client supplied.
        /// </summary>
        private void client_Disconnected(object sender, EventArgs e)
        {
            // Bubble up the client disconnected event
            if (Disconnected != null)
            {
                Disconnected(this, EventArgs.Empty);
            }
        }
    }
}
