/*
 * Runs the SDK server as a plugin core service, driven by the SDK config store. When the config is
 * enabled, Start creates a MyOPSServer on every IPv4 address at the configured port. A change of
 * port or of the Enabled flag restarts the server through Stop and then Start. Listing and kicking
 * clients are forwarded to the running server. With no server running, listing returns an empty
 * list and kicking does nothing. One lock guards the opsServer field across all these paths.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Net;
using OPSSDKPlugin.Config;
using OPSSDKPlugin.Config.SDK;
using log4net;
using OPSSDKPlugin.Log;
using GarmeNia;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;

namespace OPSSDKPlugin
{
    /// <summary>
    /// The class is exported under both interfaces, so MEF consumers of either one get this
    /// implementation.
    /// </summary>
    [Export(typeof(ICoreService))]
    [Export(typeof(ISdkService))]
    class OPSSDKService : ICoreService, ISdkService
    {
        #region Fields

        private MyOPSServer opsServer;
        private ISdkConfigStore config;
        /// <summary>
        /// This lock guards opsServer. Monitor locks are reentrant, so Stop and Start can run while
        /// ConfigOnSettingsChanged already holds it.
        /// </summary>
        private object sync = new object();
        private ILog logger;
        #endregion

        #region Constructors
        public OPSSDKService()
        {
            OPSSDKPlugin.Log.LogMessageSource.RegisterCodes();
            logger = LogManager.GetLogger(LogHelper.LoggerPrefix);
            this.config = ServiceLocator.GetService<ISdkConfigStore>();
            this.config.SettingsChanged += ConfigOnSettingsChanged;
            this.config.PropertyChanged += ConfigOnPropertyChanged;
        }

        /// <summary>
        /// Any change to Enabled restarts the server. Start creates a server only when the new
        /// value is true, so disabling the SDK just stops it.
        /// </summary>
        private void ConfigOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Enabled")
            {
                Stop();
                Start();
            }
        }

        private void ConfigOnSettingsChanged(object sender, ConfigurationChangedEventArgs<SdkConfig> e)
        {
            lock (sync)
            {
                // Other setting changes are ignored. For example, a port change from 7778 to 7779
                // with Enabled unchanged logs a restart and rebinds. Switching Enabled from true
                // to false stops the server, and the following Start does nothing.
                if (e.OldConfig.Port != e.NewConfig.Port || e.OldConfig.Enabled != e.NewConfig.Enabled)
                {
                    if (e.OldConfig.Enabled == e.NewConfig.Enabled)
                    {
                        logger.LogWithCode(LogCodes.InfoSDKServerRestarting);
                    }

                    Stop();
                    Start();
                }
            }
        }
        #endregion
        public void Start()
        {
            lock (sync)
            {
                // When the SDK is disabled, opsServer stays null, so the query methods treat the
                // server as stopped.
                if (config.Settings.Enabled)
                {
                    logger.LogWithCode(LogCodes.InfoSDKServerStarting, config.Settings.Port);
                    // A new server is built on each start, so a port change takes effect without
                    // any rebinding of the old instance.
                    opsServer = new MyOPSServer(IPAddress.Any, config.Settings.Port);
                    opsServer.Start();
                }
            }
        }

        public void Stop()
        {
            lock (sync)
            {
                if (opsServer != null)
                {
                    logger.LogWithCode(LogCodes.InfoSDKServerStopping);
                    opsServer.Stop();
                    // Clearing the field is what marks the server as stopped for GetClientInfos
                    // and KickClients.
                    opsServer = null;
                }
            }
        }

        public List<ClientInfo> GetClientInfos()
        {
            lock (sync)
            {
                List<ClientInfo> result = new List<ClientInfo>();
                if (opsServer == null)
                {
                    return result;
                }

                foreach (OPSClient client in opsServer.GetClients())
                {
                    OPSSDKCommon.IClient netClient = client.GetNetworkClient();
                    VeltaBex.GUI.User.UserConfig currentUser = client.CurrentUser;
                    // The id is "address:port", the same format that KickClients matches against.
                    // The user is shown as "FullName (Username)", or as "unknown" before login.
                    ClientInfo clientInfo = new ClientInfo(String.Format("{0}:{1}", netClient.RemoteEndPoint.Address.ToString(), netClient.RemoteEndPoint.Port), currentUser == null ? "unknown" : String.Format("{0} ({1})", currentUser.ContactDetails.FullName, currentUser.Username), client.GetLoginDate());
                    result.Add(clientInfo);
                }
                return result;
            }

        }

        public void KickClients(string[] ids)
        {
            lock (sync)
            {
                if (opsServer == null)
                {
                    return;
                }

                opsServer.KickClients(ids);
            }
        }

        /// <summary>
        /// Read from AuthManager and needs no lock, because it does not touch opsServer.
        /// </summary>
        public string GetApiVersion()
        {
            return Managers.AuthManager.ApiVersion;
        }
    }
}
