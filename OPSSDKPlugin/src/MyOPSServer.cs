/*
 * Subclass of OPSServer that tracks SDK clients. Each new connection is wrapped in an OPSClient,
 * which is then registered in the client container from the service locator and handed to the
 * API-extension and media managers. A client's Disconnected event removes it from the container
 * again. Stop, KickClients and GetClients all work on that container: Stop closes every client
 * after the listener is shut down, and KickClients closes those whose remote endpoint matches a
 * given "address:port" id.
 */
using System;
using System.Collections.Generic;
using System.Net;
using log4net;
using OPSSDKCommon;
using OPSSDKPlugin.Config;
using OPSSDKPlugin.Container;
using OPSSDKPlugin.Log;
using OPSSDKPlugin.Managers;
using OPSSDKPlugin.OPS;
using GarmeNia;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;

namespace OPSSDKPlugin
{
    class MyOPSServer : OPSServer
    {
        #region Fields
        private readonly AuthManager authManager;
        private readonly ApiExtensionManager apiExtensionManager;
        private readonly SessionMediaManager mediaManager;
        private readonly SessionManager sessionManager;
        private readonly ExtensionManager extensionManager;
        private readonly CallRoutingManager callRoutingManager;
        private readonly ConfigurationManager configurationManager;
        private readonly CallHistoryManager callHistoryManager;
        private readonly UserManager userManager;
        private readonly AddressbookManager addressbookManager;
        private readonly VeltaBex.GUI.Extension.IExtensionProviderManager extensionProviderManager;
        /// <summary>
        /// The container is the single list of live clients read by Stop, KickClients and
        /// GetClients, so every path that closes a client also unregisters it here.
        /// </summary>
        private IOpsClientContainer opsClientContainer;
        private ILog logger;
        #endregion

        #region Constructors
        public MyOPSServer(IPAddress address, int port)
            : base(address, port)
        {
            authManager = new AuthManager();
            apiExtensionManager = new ApiExtensionManager();
            mediaManager = new SessionMediaManager();
            callRoutingManager = new CallRoutingManager();
            configurationManager = new ConfigurationManager();
            sessionManager = new SessionManager();
            extensionManager = new ExtensionManager();
            callHistoryManager = new CallHistoryManager();
            userManager = new UserManager();
            addressbookManager = new AddressbookManager();
            extensionProviderManager = ServiceLocator.GetService<VeltaBex.GUI.Extension.IExtensionProviderManager>();
            opsClientContainer = ServiceLocator.GetService<IOpsClientContainer>();
            logger = LogManager.GetLogger(LogHelper.LoggerPrefix);
        }
        #endregion

        #region Methods
        /// <summary>
        /// The base class calls this for each accepted connection before it calls Ready on the
        /// client. Subscribing to Disconnected here means that any later drop unregisters the
        /// client.
        /// </summary>
        protected override void OnClientConnected(IClient client)
        {
            OPSClient opsClient = new OPSClient(client);
            logger.LogWithCode(LogCodes.InfoClientConnected, client.RemoteEndPoint);
            opsClient.Disconnected += MyClientDisconnected;
            opsClientContainer.Register(opsClient);

            apiExtensionManager.Add(opsClient);
            mediaManager.Add(opsClient);
        }

        /// <summary>
        /// The sender is the OPSClient that raised Disconnected. CurrentUser is null until login,
        /// so the user is logged as "unknown" in that case.
        /// </summary>
        private void MyClientDisconnected(object sender, EventArgs e)
        {
            OPSClient client = (OPSClient)sender;

            logger.LogWithCode(LogCodes.InfoClientDisconnected, client.CurrentUser == null ? "unknown" : client.CurrentUser.Username, client.GetNetworkClient().RemoteEndPoint);
            opsClientContainer.Unregister(client);
        }

        public void Stop()
        {
            // The clients are copied into a list first, so the loop below walks a fixed set while
            // Unregister changes the container.
            List<OPSClient> clients = new List<OPSClient>(opsClientContainer.GetOpsClients());

            // The listener stops before the clients are closed, so no new client is accepted
            // during the loop.
            base.Stop();
            foreach (OPSClient client in clients)
            {
                // The try sits inside the loop so that one client that fails to unregister or
                // close does not keep the others open.
                try
                {
                    opsClientContainer.Unregister(client);
                    client.Close();
                }
                catch (Exception exp)
                {
                    logger.Error(exp.Message, exp);
                }
            }
        }

        public void KickClients(string[] ids)
        {
            foreach (string id in ids)
            {
                foreach (OPSClient client in opsClientContainer.GetOpsClients())
                {
                    IPEndPoint remoteEndPoint = client.GetNetworkClient().RemoteEndPoint;
                    if (String.Format("{0}:{1}", remoteEndPoint.Address, remoteEndPoint.Port) == id)
                    {
                        logger.LogWithCode(LogCodes.DebugKickingClient, remoteEndPoint);
                        opsClientContainer.Unregister(client);
                        client.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the container's enumeration as is, with no copy made here.
        /// </summary>
        public IEnumerable<OPSClient> GetClients()
        {
            return opsClientContainer.GetOpsClients();
        }
        #endregion
    }
}
