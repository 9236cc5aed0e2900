/*
 * Runs an SMPP listening socket on the port taken from the PBX configuration and passes each
 * socket that connects without being known to the user manager for authentication. Start builds a
 * listener, subscribes to it, opens it on the configured port and then loads the registered users.
 * The started flag turns repeat calls of Start into no-ops. A settings-change handler rebuilds the
 * listener on a new port when the SMPP port changes. Stop detaches and stops the listener, drops
 * every client through the user manager and clears the flag.
 */
using System.Net.Sockets;
using GarmeNia.ServiceLocator;
using GarmeNia.Util;
using VeltaBex.Config.PBX;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using GarmeNia.Settings;
using log4net;
using BrireRex.Log;
using BrireRex.SmsProtocols.Smpp.Network;
using GarmeNia;


namespace BrireRex.SmppServer
{
    [Export(typeof(ISmppServerService))]
    internal class SmppServerService : ISmppServerService
    {
        private SeverClientListener clientListener;
        private ISmppServerUserManager smppUserManager;
        private IPBXConfigStore pbxConfigStore;
        private bool started;
        private ILog logger;

        public event EventHandler<GenericEventArgs<List<string>>> ConnectedUsersChanged;

        public SmppServerService()
        {
            smppUserManager = ServiceLocator.GetService<ISmppServerUserManager>();
            logger = LogManager.GetLogger("SmppServerService");
            pbxConfigStore = ServiceLocator.GetService<IPBXConfigStore>();
            // The subscription lasts as long as the service. While no listener exists the handler
            // does nothing, so a port change made before Start or after Stop only takes effect at
            // the next Start, which reads the current setting.
            pbxConfigStore.SettingsChanged += pbxConfigStore_SettingsChanged;
        }

        private void pbxConfigStore_SettingsChanged(object sender, ConfigurationChangedEventArgs<PBXConfig> e)
        {
            // Only a port change restarts the listener. For example, a change from 2775 to 2776
            // stops the old listener and opens a new one on 2776, while changes to other settings
            // are ignored here.
            if (e.OldConfig.SmppServerPort != e.NewConfig.SmppServerPort && clientListener != null)
            {
                // Unsubscribing before Stop keeps the old listener from handing any more sockets
                // to this service.
                clientListener.UnknownClientTryingToConnect -= clientListener_UnknownClientTryingToConnect;
                clientListener.Stop();
                clientListener = new SeverClientListener();
                clientListener.UnknownClientTryingToConnect += clientListener_UnknownClientTryingToConnect;
                clientListener.Start(e.NewConfig.SmppServerPort);
            }
        }

        public void Start()
        {
            if (!started)
            {
                ILogEx.LogWithCode(logger, LogCodesServer.InfoSmppServerServiceStarting);
                started = true;
                clientListener = new SeverClientListener();
                clientListener.UnknownClientTryingToConnect += clientListener_UnknownClientTryingToConnect;
                clientListener.Start(pbxConfigStore.Settings.SmppServerPort);
                smppUserManager.InicializeRegisteredUsers();
            }
        }

        /// <summary>
        /// Logoff all user, and stop listening
        /// </summary>
        public void Stop()
        {
            ILogEx.LogWithCode(logger, LogCodesServer.InfoSmppServerServiceStopping);
            // Thanks to the null check, Stop can run without a prior Start or a second time, and
            // clients are still dropped and the flag cleared.
            if (clientListener != null)
            {
                clientListener.UnknownClientTryingToConnect -= clientListener_UnknownClientTryingToConnect;
                clientListener.Stop();
                clientListener = null;
            }
            smppUserManager.DropAllClients();
            started = false;
            ILogEx.LogWithCode(logger, LogCodesServer.InfoSmppServerServiceStopped);
            
        }

        private void clientListener_UnknownClientTryingToConnect(object sender, GenericEventArgs<Socket> e)
        {
            ILogEx.LogWithCode(logger, LogCodesServer.DebugUnknownClientConnect);
            // e.Item is the accepted socket, and the user manager takes it from here for
            // authentication.
            smppUserManager.TryToAuthenticateAsClient(e.Item);
        }

    }
}
