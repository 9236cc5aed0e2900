/*
 * Runs the media gateway that web phone clients connect to, and maps each gateway connection to an
 * RTMPClient that carries out its requests. OnClientConnect reads a security token and optional
 * properties from the connection parameters, builds a plain or outside-line client and passes it
 * through CheckClient; only accepted clients enter the shared rtmpClients map and the client
 * container. Each public request method looks the connection up in that map and forwards to the
 * matching client method, doing nothing for connections not in it. OnClientDisconnect removes the
 * entry, ends the client's calls and unregisters it.
 */
using System;
using System.Collections.Concurrent;
using VelneZa.Client;
using VelneZa.Client.Auth;
using VelneZa.Client.Call;
using VelneZa.Client.Clients;
using VelneZa.Config;
using VelneZa.Info;
using VelneZa.Managers;
using VeltaBex.Config.SecurityToken;
using VeltaBex.Config.WebphoneExtension;
using GarmeNia.ServiceLocator;
using GarmeNia.Util;
using Ozeki.MediaGateway;
using Ozeki.MediaGateway.Config;
using Ozeki.MediaGateway.Service;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Services;

namespace VelneZa
{
    public class WebphoneService : MediaGateway
    {
        /// <summary>
        /// Keyed by the gateway connection; holds only clients that passed CheckClient, and each
        /// entry is removed on that connection's disconnect. A concurrent dictionary, so TryAdd,
        /// TryGetValue and TryRemove need no extra locking.
        /// </summary>
        private ConcurrentDictionary<IClient, RTMPClient> rtmpClients;

        private IStreamManager streamManager;

        private CallHistoryManager callHistoryManager;
        private ExtensionManager extensionManager;
        private SessionManager sessionManager;
        private WebAPIClientManager webApiClientManager;
        private MessageManager messageManager;
        private UserManager userManager;
        private AddressbookManager addressbookManager;

        private IWebphoneConfigStore webphoneConfigStore;
        private IWebphoneExtensionConfigStore webphoneExtensionConfigStore;
        private IExtensionContainer extensionContainer;
        private IRtmpClientContainer rtmpClientContainer;
        private ISecurityTokenConfigStore securityTokenConfigStore;
        private ISecurityUtil securityUtil;

        /// <summary>
        /// Stores and containers are resolved from ServiceLocator here, so those services must be
        /// registered before the gateway is constructed.
        /// </summary>
        public WebphoneService(MediaGatewayConfig config) : base(config)
        {
            rtmpClients = new ConcurrentDictionary<IClient, RTMPClient>();

            webApiClientManager = new WebAPIClientManager();
            webphoneConfigStore = ServiceLocator.GetService<IWebphoneConfigStore>();
            webphoneExtensionConfigStore = ServiceLocator.GetService<IWebphoneExtensionConfigStore>();
            extensionContainer = ServiceLocator.GetService<IExtensionContainer>();
            rtmpClientContainer = ServiceLocator.GetService<IRtmpClientContainer>();

            callHistoryManager = new CallHistoryManager();
            sessionManager = new SessionManager();
            extensionManager = new ExtensionManager();
            messageManager = new MessageManager();
            userManager = new UserManager();
            addressbookManager = new AddressbookManager();

            securityTokenConfigStore = ServiceLocator.GetService<ISecurityTokenConfigStore>();
            securityUtil = ServiceLocator.GetService<ISecurityUtil>();
        }

        /// <summary>
        /// Hands the gateway's own IStreamService to the located StreamService and fetches the
        /// stream manager; OnStreamPublishStart uses streamManager, so this must have run first.
        /// </summary>
        public override void OnStart()
        {
            StreamService streamService = ServiceLocator.GetService<StreamService>();
            streamService.SetStreamService(GetService<IStreamService>());

            streamManager = ServiceLocator.GetService<IStreamManager>();
        }

        /// <summary>
        /// The client object is built before authentication so that a rejected connection can still
        /// be told why and closed through it.
        /// </summary>
        public override void OnClientConnect(IClient client, object[] parameters)
        {
            // parameters[0] is the security token and parameters[1] an optional AsObject of client
            // properties; a wrong type in either slot becomes null, and a missing token stays the
            // empty string.
            string securityTokenAsString = string.Empty;
            AsObject properties = null;
            if (parameters.Length > 0)
            {
                securityTokenAsString = parameters[0] as string;
            }
            if (parameters.Length > 1)
            {
                properties = parameters[1] as AsObject;
            }

            RTMPClient rtmpClient;
            // A token that names a webphone config entry produces an outside-line client;
            // properties play no part in this choice.
            if (IsOutsideLine(securityTokenAsString, properties))
            {
                rtmpClient = new OutsidelineRTMPClient(client, securityTokenAsString, properties);
            }
            else
            {
                string authId = null;
                // For a regular client the token is kept as its authId only when it is an
                // extension config key or equals the server's own auth id; otherwise the client is
                // built with a null authId.
                if (webphoneExtensionConfigStore.Get(securityTokenAsString) != null || securityUtil.GetAuthId() == securityTokenAsString)
                {
                    authId = securityTokenAsString;
                }
                rtmpClient = new RTMPClient(client, properties, authId);
            }

            SecurityToken token;
            string authIdOut;

            if (CheckClient(client.RemoteAddress, securityTokenAsString, properties, out token, out authIdOut))
            {
                // TryAdd fails if this connection is already mapped, and then the method ends
                // without granting, denying or closing.
                if (rtmpClients.TryAdd(client, rtmpClient))
                {
                    // An extension already registered under the same ExtensionID is removed and,
                    // if it is a web phone client, closed, so the new connection takes its place.
                    Ozeki.VoIP.IExtensionBase extensionBase = extensionContainer.GetExtension(rtmpClient.ExtensionID);
                    if (extensionBase != null)
                    {
                        extensionContainer.TryRemoveExtension(extensionBase);

                        var oldRtmpClient = extensionBase as IWebphoneClient;

                        if (oldRtmpClient != null)
                        {
                            oldRtmpClient.Close();
                        }
                    }

                    // Records the connecting address, as given by the gateway, as the extension's
                    // last IP address.
                    WebphoneExtensionConfig webphoneExtensionConfig = webphoneExtensionConfigStore.Get(rtmpClient.ExtensionID);
                    if (webphoneExtensionConfig != null)
                    {
                        webphoneExtensionConfig.LastIPAddress = client.RemoteAddress;
                        webphoneExtensionConfigStore.Modify(webphoneExtensionConfig);
                    }

                    // Registration and the grant come last, after the map entry, extension cleanup
                    // and address update.
                    rtmpClientContainer.Register(rtmpClient);
                    rtmpClient.SetSecurityToken(token);
                    rtmpClient.AccessGranted(token, authIdOut);
                }
            }
            else
            {
                // A failed check sends BadAuth and closes the connection; the client never enters
                // the map, so any later requests from it are ignored.
                rtmpClient.AccessDenied(AccessDenialReason.BadAuth);
                rtmpClient.Close();
            }
        }

        /// <summary>
        /// Tries the token against four sources in order and returns at the first that decides: the
        /// server's auth id, the security token store, the webphone config store and the webphone
        /// extension config store. authId is set only on the first and last paths. Example: a token
        /// found only as an extension config with RequireLogin off is accepted with the same token
        /// values as the server auth id path and a null authId.
        /// </summary>
        private bool CheckClient(string remoteAddress, string securityToken, AsObject properties, out SecurityToken token, out string authId)
        {
            if (securityUtil.GetAuthId() == securityToken)
            {
                authId = securityToken;
                token = new SecurityToken(true, true, true, true, true, true, -1, true);
                return true;
            }

            authId = null;
            // A stored security token is accepted as is.
            token = securityTokenConfigStore.Get(securityToken);
            if (token != null)
            {
                return true;
            }

            // A webphone config entry is accepted only while enabled; a disabled one falls through
            // to the extension check.
            WebphoneConfig clientConfig = webphoneConfigStore.Get(securityToken);
            if (webphoneConfigStore.Get(securityToken) != null && clientConfig.Enabled)
            {
                token = new SecurityToken(false, true, true, false, false, false, 24 * 3600, false);
                return true;
            }

            WebphoneExtensionConfig webphoneConfig = webphoneExtensionConfigStore.Get(securityToken);
            if (webphoneConfig == null)
            {
                return false;
            }

            // The token is assigned before the Enabled check, so a disabled extension returns
            // false with this token still in the out parameter; OnClientConnect ignores the token
            // on false.
            token = new SecurityToken(true, true, true, true, true, true, -1, true);

            if (!webphoneConfig.Enabled)
            {
                return false;
            }

            if (!webphoneConfig.RequireLogin)
            {
                return true;
            }

            // Login needs the client properties; without them the connection is refused.
            var props = properties != null ? properties.GetProperties() : null;
            if (props == null)
            {
                return false;
            }

            object passwordAsObject = null;
            props.TryGetValue("Password", out passwordAsObject);

            object authIdAsObject = null;
            props.TryGetValue("AuthId", out authIdAsObject);
            authId = authIdAsObject as string;

            string password = passwordAsObject as string;

            // A supplied AuthId is tried first; if it validates, it is passed back unchanged and
            // the password is not checked.
            if (ValidateAuthId(authId, webphoneConfig, remoteAddress))
            {
                return true;
            }

            // Plain string comparison: a missing or non-string Password property gives null, which
            // matches only a null configured password.
            if (webphoneConfig.Password != password)
            {
                return false;
            }

            // On a password match a new authId is generated from the remote address and password
            // and returned, and OnClientConnect hands it to AccessGranted.
            AuthInfo authInfo = new AuthInfo(remoteAddress, password);
            authId = authInfo.GenerateEncryptedString();

            return true;
        }

        private bool ValidateAuthId(string authId, WebphoneExtensionConfig config, string remoteAddress)
        {
            AuthInfo authInfo = AuthInfo.Parse(authId);
            if (authInfo == null)
            {
                return false;
            }

            if (config == null)
            {
                return false;
            }

            if (config.Password == authInfo.Password)
            {
                if (remoteAddress.Split(':')[0] == authInfo.RemoteAddress)
                {
                    return true;
                }
            }

            return false;
        }

        private bool IsOutsideLine(string securityToken, AsObject properties)
        {
            return (webphoneConfigStore.Get(securityToken) != null);
        }

        /// <summary>
        /// Only mapped connections are handled. Calls are hung up before the Offline state is
        /// announced, and the client is unregistered last.
        /// </summary>
        public override void OnClientDisconnect(IClient client)
        {
            RTMPClient rtmpClient;

            if (rtmpClients.TryRemove(client, out rtmpClient))
            {
                rtmpClient.InternalHangUpAllCall();
                rtmpClient.InternalNotifyClientStateChanged(ClientState.Offline);
                rtmpClientContainer.Unregister(rtmpClient);
            }
        }

        /// <summary>
        /// Each request method from here on follows the same pattern: look up the client for the
        /// connection and forward the arguments to its matching handler; an unmapped connection
        /// makes the call a no-op.
        /// </summary>
        public void AcceptCall(IClient client, string callId)
        {
            RTMPClient rtmpClient;

            if (rtmpClients.TryGetValue(client, out rtmpClient))
            {
                rtmpClient.InternalAcceptCall(callId);
            }
        }

        public void HangUpCall(IClient client, string callId)
        {
            RTMPClient rtmpClient;

            if (rtmpClients.TryGetValue(client, out rtmpClient))
            {
                rtmpClient.InternalHangUpCall(callId);
            }
        }

        public void RejectCall(IClient client, string callId)
        {
            RTMPClient rtmpClient;

            if (rtmpClients.TryGetValue(client, out rtmpClient))
            {
                rtmpClient.InternalRejectCall(callId);
            }
        }

        /// <summary>
        /// A transfer is forwarded as a redirect of the call to phoneNumber.
        /// </summary>
        public void TransferCall(IClient client, string callId, string phoneNumber)
        {
            RTMPClient rtmpClient;

            if (rtmpClients.TryGetValue(client, out rtmpClient))
            {
                rtmpClient.InternalRedirectCall(callId, phoneNumber);
            }
        }

        public void StreamPublicationCompleted(IClient client, string streamName)
        {
            RTMPClient rtmpClient;

            if (rtmpClients.TryGetValue(client, out rtmpClient))
            {
                rtmpClient.InternalStreamPublicationCompleted(streamName);
            }
        }

        public void SendTextMessage(IClient client, string callId, string message)
        {
            RTMPClient rtmpClient;

            if (rtmpClients.TryGetValue(client, out rtmpClient))
            {
                rtmpClient.SendTextMessage(callId, message);
            }
        }

        public void StreamPlayingStarted(IClient client, string streamName)
        {
            RTMPClient rtmpClient;

            if (rtmpClients.TryGetValue(client, out rtmpClient))
            {
                rtmpClient.InternalStreamPlayingStarted(streamName);
            }
        }

        public void CallRequest(IClient client, string callId, string phoneNumber, MediaType mediaType)
        {
            RTMPClient rtmpClient;

            if (rtmpClients.TryGetValue(client, out rtmpClient))
            {
                rtmpClient.InternalCallRequest(new CallRequestInfo(callId, phoneNumber, mediaType));
            }
        }

        public void NotifyClientStateChange(IClient client, ClientState clientState)
        {
            RTMPClient rtmpClient;

            if (rtmpClients.TryGetValue(client, out rtmpClient))
            {
                rtmpClient.InternalNotifyClientStateChanged(clientState);
            }
        }

        /// <summary>
        /// Builds the same DtmfInfo as StopDtmfSending except for the third argument, false here
        /// and true there.
        /// </summary>
        public void StartDtmfSending(IClient client, string callId, int dtmfsignal)
        {
            RTMPClient rtmpClient;

            if (rtmpClients.TryGetValue(client, out rtmpClient))
            {
                rtmpClient.InternalDtmfSending(new DtmfInfo(callId, dtmfsignal, false));
            }
        }

        public void StopDtmfSending(IClient client, string callId, int dtmfsignal)
        {
            RTMPClient rtmpClient;

            if (rtmpClients.TryGetValue(client, out rtmpClient))
            {
                rtmpClient.InternalDtmfSending(new DtmfInfo(callId, dtmfsignal, true));
            }
        }

        public void Hold(IClient client, string callId)
        {
            RTMPClient rtmpClient;

            if (rtmpClients.TryGetValue(client, out rtmpClient))
            {
                rtmpClient.InternalHold(callId);
            }
        }

        public void Unhold(IClient client, string callId)
        {
            RTMPClient rtmpClient;

            if (rtmpClients.TryGetValue(client, out rtmpClient))
            {
                rtmpClient.InternalUnhold(callId);
            }
        }

        public void GetAddressbook(IClient client, AsObject filters)
        {
            RTMPClient rtmpClient;

            if (rtmpClients.TryGetValue(client, out rtmpClient))
            {
                rtmpClient.InternalGetAddressbookRequestReceived(new AsObjectArgs(filters));
            }
        }

        public void GetAddressbookProviders(IClient client)
        {
            RTMPClient rtmpClient;

            if (rtmpClients.TryGetValue(client, out rtmpClient))
            {
                rtmpClient.InternalGetAddressbookProvidersRequestReceived();
            }
        }


        public void GetCallHistory(IClient client, AsObject filters)
        {
            RTMPClient rtmpClient;

            if (rtmpClients.TryGetValue(client, out rtmpClient))
            {
                rtmpClient.InternalCallHistoryInfoRequestReceived(new AsObjectArgs(filters));
            }
        }

        public void SetupCall(IClient client, string caller, string callee)
        {
            RTMPClient rtmpClient;

            if (rtmpClients.TryGetValue(client, out rtmpClient))
            {
                // The tuple holds caller first, then callee.
                rtmpClient.InternalCallSetupRequestReceived(new VoIPEventArgs<Tuple<string, string>>(new Tuple<string, string>(caller, callee)));
            }
        }

        public void SendMessage(IClient client, string target, string content)
        {
            RTMPClient rtmpClient;

            if (rtmpClients.TryGetValue(client, out rtmpClient))
            {
                // The tuple holds target first, then content.
                rtmpClient.InternalMessageRequestReceived(new VoIPEventArgs<Tuple<string, string>>(new Tuple<string, string>(target, content)));
            }
        }

        public void ModifySessionState(IClient client, string sessionId, AsObject action)
        {
            RTMPClient rtmpClient;

            if (rtmpClients.TryGetValue(client, out rtmpClient))
            {
                rtmpClient.InternalStateModificationRequestReceived(new SessionStateModificationInfo(sessionId, action));
            }
        }

        public void GetActiveSessions(IClient client)
        {
            RTMPClient rtmpClient;

            if (rtmpClients.TryGetValue(client, out rtmpClient))
            {
                rtmpClient.InternalSessionQueryRequestReceived();
            }
        }

        public void StartListen(IClient client, string sessionId)
        {
            RTMPClient rtmpClient;

            if (rtmpClients.TryGetValue(client, out rtmpClient))
            {
                rtmpClient.InternalStartListenRequestReceived(new VoIPEventArgs<string>(sessionId));
            }
        }

        public void GetExtensionStatus(IClient client, string extensionId)
        {
            RTMPClient rtmpClient;

            if (rtmpClients.TryGetValue(client, out rtmpClient))
            {
                rtmpClient.InternalExtensionStatusRequestReceived(new VoIPEventArgs<string>(extensionId));
            }
        }

        public void GetExtensionInfo(IClient client, string extensionId)
        {
            RTMPClient rtmpClient;

            if (rtmpClients.TryGetValue(client, out rtmpClient))
            {
                rtmpClient.InternalExtensionInfoRequestReceived(new VoIPEventArgs<string>(extensionId));
            }
        }

        public void GetExtensionInfos(IClient client)
        {
            RTMPClient rtmpClient;

            if (rtmpClients.TryGetValue(client, out rtmpClient))
            {
                rtmpClient.InternalExtensionInfosRequestReceived(EventArgs.Empty);
            }
        }

        public void GetUserInfos(IClient client)
        {
            RTMPClient rtmpClient;

            if (rtmpClients.TryGetValue(client, out rtmpClient))
            {
                rtmpClient.InternalUserInfosRequestReceived(EventArgs.Empty);
            }
        }

        /// <summary>
        /// The published stream is added to streamManager for any connection, mapped or not; only
        /// the completion notice needs a mapped client. streamManager is set in OnStart, so it is
        /// null before that runs.
        /// </summary>
        public override void OnStreamPublishStart(IClient client, IMediaStream mediaStream)
        {
            streamManager.AddPublishedStream(mediaStream);

            RTMPClient rtmpClient;
            if (rtmpClients.TryGetValue(client, out rtmpClient))
            {
                rtmpClient.InternalStreamPublicationCompleted(mediaStream.Name);
            }
        }
    }
}
