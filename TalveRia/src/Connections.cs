using System;
using System.Net;
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using Ozeki.Network;
using Ozeki.VoIP;
using Ozeki.VoIP.SIP;
using Ozeki.VoIP.RTP;
using Ozeki.VoIP.Media;
using Ozeki.VoIP.Media.Profile;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.PBX.Extensions;
using Ozeki.VoIP.PBX.Extensions.SIP;
using GarmeNia;
using ServiceLocator = GarmeNia.ServiceLocator;
using GarmeNia.Settings;
using VeltaBex;
using VeltaBex.Config;
using VeltaBex.Config.SIP;
using VeltaBex.Config.SIPTrunk;

namespace TalveRia
{
    #region class SIPTrunkingService

    /// <summary>
    /// Implements the core interface of the SIP trunk service.
    /// </summary>
    [Export(typeof(ICoreService))]
    class SIPTrunkingService : ICoreService
    {
        #region Public

        /// <summary>
        /// Each dependency is resolved once here from the service locator. Start, Stop and the
        /// event handlers all rely on them.
        /// </summary>
        public SIPTrunkingService()
		{
			logger = log4net.LogManager.GetLogger("SIPTrunkingService");
			// The log codes must be registered before the first LogWithCode call below, which uses
			// one of them.
			Log.LogMessageSource.RegisterLogCodes();
            logger.LogWithCode(Log.LogCodes.InfoServiceIntializing);
			extensionContainer = ServiceLocator.ServiceLocator.GetService<IExtensionContainer>();
			configStore = ServiceLocator.ServiceLocator.GetService<ISIPTrunkConfigStore>();
            extensionFactory = ServiceLocator.ServiceLocator.GetService<IExtensionFactory>();
            logger.LogWithCode(Log.LogCodes.InfoServiceIntialized);
        }

        /// <summary>
        /// Starts the SIP trunk service.
        /// </summary>
        public void Start()
        {
            logger.LogWithCode(Log.LogCodes.InfoServiceStarting);
            // Trunks already stored are added first; later changes arrive through the store events
            // subscribed below. Each stored trunk is added once from this loop, not again from an
            // event.
            var sipTrunks = configStore.GetAll();
            foreach (var trunk in sipTrunks)
            {
                // Disabled trunks are skipped. AddSIPTrunk checks Enabled again because the event
                // handlers call it directly.
                if (trunk.Enabled)
                {
                    AddSIPTrunk(trunk);
                }
            }
			
			configStore.CollectionItemAdded += new EventHandler<PSTNConfig>(configStore_SIPTrunkAdded);
			configStore.CollectionItemRemoved += new EventHandler<PSTNConfig>(configStore_SIPTrunkRemoved);
			configStore.CollectionItemModified += new EventHandler<ConfigurationChangedEventArgs<PSTNConfig>>(configStore_SIPTrunkModified);
            logger.LogWithCode(Log.LogCodes.InfoServiceStarted);
        }

        /// <summary>
        /// Stops the SIP trunk service.
        /// </summary>
        public void Stop()
        {
            logger.LogWithCode(Log.LogCodes.InfoServiceStopping);
            // A new delegate instance still detaches the handler, because delegate equality
            // compares target and method. Stop only detaches the handlers, so trunks already in
            // the extension container stay there.
            configStore.CollectionItemAdded -= new EventHandler<PSTNConfig>(configStore_SIPTrunkAdded);
            configStore.CollectionItemRemoved -= new EventHandler<PSTNConfig>(configStore_SIPTrunkRemoved);
            configStore.CollectionItemModified -= new EventHandler<ConfigurationChangedEventArgs<PSTNConfig>>(configStore_SIPTrunkModified);
            logger.LogWithCode(Log.LogCodes.InfoServiceStopped);
        }
		#endregion
		#region Private members
        /// <summary>
        /// Adds, creates a new SIP trunk to the PBX.
        /// </summary>
        /// <param name="trunkConfig">The sip trunk configuration to add.</param>
        private void AddSIPTrunk(PSTNConfig trunkConfig)
		{
            // Every exception from building or registering the trunk is caught and dropped. One
            // failing configuration therefore cannot end the Start loop or the event that raised
            // it.
            try
            {
                if (!trunkConfig.Enabled)
                    return;

                // Only SIPTrunk-mode configurations get an extension here. Configurations in any
                // other mode are left untouched.
                if (trunkConfig.Mode == PSTNMode.SIPTrunk)
                {
                    // The extension is keyed by the configuration ID, which RemoveSIPTrunk later
                    // uses to find it.
                    var sipConfig = new SIPExtensionConfiguration(trunkConfig.ID);
                    sipConfig.RemoteAddress = trunkConfig.GatewayAddress;
                    sipConfig.RemotePort = trunkConfig.GatewayPort;

                    var rawExt = extensionFactory.CreateSIPTrunk(sipConfig);

                    // The raw extension is wrapped, then registered with the factory, and only
                    // then added to the container.
                    var newSIPTrunk = new SIPTrunkOutsideLine(rawExt, trunkConfig);
                    extensionFactory.RegisterSIPTrunk(newSIPTrunk);
                    extensionContainer.TryAddExtension(newSIPTrunk);
                }
            }
            catch (Exception)
            {
            }
		}

        /// <summary>
        /// Removes a sip trunk from the PBX.
        /// </summary>
        /// <param name="sipTrunkInfo">The sip trunk info instance of the sip trunk to remove.</param>
        private void RemoveSIPTrunk(PSTNConfig sipTrunkInfo)
		{
            // A null configuration is ignored, so a modification event still goes on to its add
            // step.
            if (sipTrunkInfo == null)
                return;

            // The lookup is by configuration ID. An extension under that ID that is not an
            // ISIPTrunkExtension is left in place.
            var sipTrunk = extensionContainer.GetExtension(sipTrunkInfo.ID) as ISIPTrunkExtension;

            if (sipTrunk != null)
            {
                extensionContainer.TryRemoveExtension(sipTrunk);
            }
		}
		#endregion
		#region Event Receivers

        /// <summary>
        /// Raised when a new SIP trunk was created in the configuration.
        /// </summary>
        private void configStore_SIPTrunkAdded(object sender, PSTNConfig e)
		{
			AddSIPTrunk(e);
		}

        /// <summary>
        /// Raised when a SIP trunk was removed from the configuration.
        /// </summary>
        private void configStore_SIPTrunkRemoved(object sender, PSTNConfig e)
		{
			RemoveSIPTrunk(e);
		}

        /// <summary>
        /// Raised when a SIP trunk was modified in the configuration.
        /// </summary>
        private void configStore_SIPTrunkModified(object sender, ConfigurationChangedEventArgs<PSTNConfig> e)
        {
            // Removal runs first, so the old trunk is taken out before a trunk for the new
            // configuration is added. If the new configuration is disabled or not in SIPTrunk
            // mode, the trunk just ends up removed.
            RemoveSIPTrunk(e.OldConfig);
            AddSIPTrunk(e.NewConfig);
        }

		#endregion
        #region Members

        private log4net.ILog logger;
        private IExtensionContainer extensionContainer;
        private ISIPTrunkConfigStore configStore;
        private IExtensionFactory extensionFactory;

        #endregion
    }
    #endregion
    #region class PBXEventListener

    /// <summary>
    /// Listens to relevant pbx events and logs them if it is necessary. 
    /// </summary>
    [Export(typeof(IPBXEventListener))]
    class PBXEventListener : IPBXEventListener
    {
        #region Public

        /// <summary>
        /// Creates a new PBX event listener and initializes its dependencies.
        /// </summary>
        public PBXEventListener()
        {
            sipTrunkConfigStore = ServiceLocator.ServiceLocator.GetService<ISIPTrunkConfigStore>();
        }

        /// <summary>
        /// Raised when OnRegisterReceived event is received from the PBX.
        /// </summary>
        /// <param name="extension">The extension that has received the register event.</param>
        /// <param name="from">Sip address of the user that made the registration.</param>
        /// <param name="expires">The expiration int for the registration.</param>
        public void OnRegisterReceived(ISIPExtension extension, SIPAddress from, int expires)
        {
        }

        /// <summary>
        /// Raised when the OnRegisterTimedOut event is received from the PBX.
        /// </summary>
        /// <param name="extension">The extension that sends back the event.</param>
        public void OnRegisterTimedOut(ISIPExtension extension)
        {
        }

        /// <summary>
        /// Raised when the OnUnregisterReceived event is received from the PBX.
        /// </summary>
        /// <param name="extension">Extension that sends back the event.</param>
        public void OnUnregisterReceived(ISIPExtension extension)
        {
        }

        /// <summary>
        /// Raised when the OnLogSIPMessage event is received from the PBX.
        /// </summary>
        /// <param name="sipMessage">SIP message that was received or sent by an extension or outside line.</param>
        /// <param name="userName">Username that received or sent the Sip message.</param>
        /// <param name="remoteEndpoint">The SIP message's sender/receiver endpoint address.</param>
        /// <param name="received">True if the SIP message was received by a registered extension or outside line 
        /// and false if the Sip message was sent from them.</param>
        public void OnLogSIPMessage(SIPMessageInfo sipMessage, string userName, Endpoint remoteEndpoint, bool received)
        {
        }

        /// <summary>
        /// Raised when the OnCallRequestReceived event is received from the PBX.
        /// </summary>
        /// <param name="call">The request received.</param>
        public void OnCallRequestReceived(ISessionCall call)
        {
            // Only calls owned by SIP client extensions are logged. Any other owner returns early.
            var client = call.Owner as ISIPClientExtension;
            if (client == null)
                return;

            // The remote address, protocol and port of the caller's transport form the endpoint
            // that GetLogger compares with trunk gateways.
            var remoteEP = new Endpoint(client.InstanceInfo.Transport.RemoteEndPoint.Address.ToString(),
                client.InstanceInfo.Transport.Protocol, client.InstanceInfo.Transport.RemoteEndPoint.Port);

            // A null result means no trunk matched, and the call goes unlogged.
            var logger = GetLogger(client.SIPAccount.UserName, remoteEP);
            if(logger != null)
                logger.LogWithCode(Log.LogCodes.InfoIncomingCall, client.ExtensionID,  call.DialInfo.Dialed, call.DialInfo.CallerID);
        }

        #endregion
        #region Private

        /// <summary>
        /// Gets the sip trunk logger with matching ip port or username.
        /// </summary>
        private log4net.ILog GetLogger(string userName, Endpoint remoteEndpoint)
        {
            // The first matching configuration in store order wins. SIPClient mode matches on
            // username; every other mode needs the gateway address and the port to match exactly.
            foreach (var trunk in sipTrunkConfigStore.GetAll())
            {
                // If trunk mode is Regisration then trying to find trunk with the same owner and return it's logger.
                if (trunk.Mode == PSTNMode.SIPClient)
                {
                    if (trunk.Username == userName)
                    {
                        // Each trunk has its own logger, named from its ID through GetLoggerId.
                        return log4net.LogManager.GetLogger(GUI.SIPTrunkProvider.GetLoggerId(trunk.ID));
                    }
                }
                else
                {
                    // If trunk mode is No Registration try to matching it's ip address with the called ip address.
                    if (trunk.GatewayAddress == remoteEndpoint.Address && trunk.GatewayPort == remoteEndpoint.Port)
                    {
                        return log4net.LogManager.GetLogger(GUI.SIPTrunkProvider.GetLoggerId(trunk.ID));
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns true only when the first DNS address of the domain equals the parsed remote
        /// address. A null or empty domain, a failed lookup or an unparsable address all yield
        /// false.
        /// </summary>
        private bool IPEquals(string voipProviderDomain, string remoteAddress)
        {
            try
            {
                if (string.IsNullOrEmpty(voipProviderDomain))
                {
                    return false;
                }

                // Only element [0] is compared when the domain resolves to several addresses. An
                // empty result throws, and the catch turns that into false.
                var providerAddress = System.Net.Dns.GetHostAddresses(voipProviderDomain)[0];
                var remoteIPAddress = System.Net.IPAddress.Parse(remoteAddress);
                return providerAddress.Equals(remoteIPAddress);
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion
        #region Private Members

        private ISIPTrunkConfigStore sipTrunkConfigStore;

        #endregion 
    }
    #endregion 
}
