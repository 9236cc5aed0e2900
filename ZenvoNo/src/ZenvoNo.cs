/*
 * Runs the PBX core. The constructor fetches the shared wrapper services from the service locator
 * and makes sure two default ACL profiles exist. It then builds the CaldeLio instance from the
 * stored PBX settings and subscribes to settings and certificate changes. Start calls InitPBX,
 * which runs under the sync lock: it repairs stored addresses and the RTP port range,
 * reinitializes CaldeLio when needed, starts it, and points each wrapper at the matching inner
 * service before configuring it. Stop stops the helper services, then stops the PBX and clears the
 * wrappers. Network callbacks either restart the PBX or rewrite the listened ports in the stored
 * settings.
 */
using log4net;

using Ozeki.VoIP;
using Ozeki.Network;
using Ozeki.VoIP.PBX.CallManager;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.PBX.Configuration;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

using ZenvoNo.CallManager;
using ZenvoNo.Util;

using VeltaBex;
using VeltaBex.Log;
using VeltaBex.Config.PBX;

using GarmeNia;
using GarmeNia.Settings;
using GarmeNia.Util.Log;
using GarmeNia.ServiceLocator;
using GarmeNia.Util;

using EltaTor.BreadCrumbs;

using PBXUtil;

using ZenvoNo.TLS;
using ZenvoNo.NotificationManager;
using ZenvoNo.Subscription;
using ZenvoNo.RingGroup;

namespace ZenvoNo
{
    /// <summary>
    /// MEF-exported core service that owns the single CaldeLio instance. Each time it starts or
    /// reinitializes, it points the shared wrapper services at the inner services of that instance.
    /// It also listens for local address changes.
    /// </summary>
    [SmartAssembly.Attributes.DoNotObfuscateType]
    [Export(typeof(ICoreService))]
	internal class ZenvoNo : ICoreService, INetworkChangeListener
	{
        /// <summary>
        /// The logger is named "ZenvoNo.PBXService".
        /// </summary>
        private ILog logger;

	    /// <summary>
	    /// Created once in the constructor and kept for the life of this object. InitPBX
	    /// reinitializes it and StopPBX stops it, but neither replaces it.
	    /// </summary>
	    private CaldeLio pbx;
        private IPBXConfigStore pbxConfigStore;

        /// <summary>
        /// These wrappers get the inner services of pbx in InitPBX, and StopPBX sets them back to
        /// null.
        /// </summary>
        private PBXCallFactory pbxCallFactory;
        private PBXExtensionContainer extensionContainer;
		private PBXCallManager callManager;
		private PBXConfigurator pbxConfigurator;

        private NotifierService notifierService;

        /// <summary>
        /// Gets the backup service of pbx in InitPBX; StopPBX does not clear it.
        /// </summary>
        private PBXBackupService pbxBackupService = null;

        /// <summary>
        /// Source of the certificates that are copied to the configurator on each InitPBX and on
        /// every CertificatesChanged event.
        /// </summary>
        private ITLSCertificateContainer tlsCertificateContainer;

        /// <summary>
        /// Receives the IExtensionFactory of pbx on each InitPBX; StopPBX does not clear it.
        /// </summary>
        private PBXExtensionFactory pbxExtensionFactory;

        /// <summary>
        /// Serializes InitPBX with the address callbacks. Monitor locks are reentrant, so the same
        /// thread can enter InitPBX while already holding the lock.
        /// </summary>
        private object sync;

        /// <summary>
        /// Created directly rather than through the locator. Stop stops it.
        /// </summary>
        private MusicOnHoldService musicOnHoldService;

        private IDiskSpaceAndUpdateNotifier notificationHelper;

        /// <summary>
        /// Created directly. Start starts it after InitPBX, and Stop stops it.
        /// </summary>
        private ApiExtensionService apiExtensionService;

        /// <summary>
        /// Created directly. Start starts it after InitPBX, and Stop stops it.
        /// </summary>
        private RingingGroupService ringingGroupService;

	    /// <summary>
	    /// Log codes are registered and PBXUtil is initialized before any service is fetched.
	    /// CaldeLio is built before the SettingsChanged subscription, so the handler always finds
	    /// pbx set.
	    /// </summary>
	    public ZenvoNo()
	    {
            sync = new object();

            logger = LogManager.GetLogger("ZenvoNo.PBXService");

            LogMessageSource.RegisterCodes();

            PBXUtil.PBXUtil.Init();

            pbxConfigStore = ServiceLocator.GetService<IPBXConfigStore>();
            pbxCallFactory = ServiceLocator.GetService<PBXCallFactory>();
            pbxConfigurator = ServiceLocator.GetService<PBXConfigurator>();
            callManager = ServiceLocator.GetService<PBXCallManager>();
            extensionContainer = ServiceLocator.GetService<PBXExtensionContainer>();
            notificationHelper = ServiceLocator.GetService<IDiskSpaceAndUpdateNotifier>();
            notifierService = ServiceLocator.GetService<NotifierService>();
            pbxBackupService = ServiceLocator.GetService<PBXBackupService>();
            pbxExtensionFactory = ServiceLocator.GetService<PBXExtensionFactory>();
            tlsCertificateContainer = ServiceLocator.GetService<ITLSCertificateContainer>();

            musicOnHoldService = new MusicOnHoldService();

            ringingGroupService = new RingingGroupService();

            apiExtensionService = new ApiExtensionService();

            var aclConfigStore = ServiceLocator.GetService<VeltaBex.Config.ACL.IACLConfigStore>();
            
            // The admin profile with ID 007 is added only if it is missing, so a profile that
            // already exists is left as it is across restarts.
            var adminACLProfile = aclConfigStore.Get("007");
            if (adminACLProfile == null)
            {
                // Both default profiles get the same three addressbook provider IDs and differ
                // only in name and in the three boolean arguments.
                aclConfigStore.Add(new VeltaBex.Config.ACL.ACLConfig("007", "Admin Profile", true, true, true, "")
                {
                    ID = "007",
                    AllowedAddressbookProviderIds =
                        {
                            "075FC5A7-0368-4145-AC1E-B20883B29453",
                            "8FF4C524-1699-4E0B-A5A7-CDF5A2742FCE",
                            "87A82EF1-711D-41E5-837B-5715EBC80C3D"
                        }
                });
            }

            // The standard user profile with ID 008 follows the same rule.
            var standardUserACLProfile = aclConfigStore.Get("008");
            if (standardUserACLProfile == null)
            {
                aclConfigStore.Add(new VeltaBex.Config.ACL.ACLConfig("008", "Standard User Profile", true, false, false, "")
                {
                    ID = "008",
                    AllowedAddressbookProviderIds =
                        {
                            "075FC5A7-0368-4145-AC1E-B20883B29453",
                            "8FF4C524-1699-4E0B-A5A7-CDF5A2742FCE",
                            "87A82EF1-711D-41E5-837B-5715EBC80C3D"
                        }
                });
            }

            //workarounds such that some services and loggers are instantiated

            ServiceLocator.GetService<VeltaBex.IAuthManager>();
            ServiceLocator.GetService<IBreadCrumbsService>();
            ServiceLocator.GetService<IDbLogConfigurator>();

            // pbx is built from the settings as they stand now. CheckAdressChanges in InitPBX may
            // change them later and force a Reinitialize.
            var configuration = pbxConfigStore.Settings;

            pbx = new CaldeLio(configuration);

            // Settings changes that affect the SIP network reinitialize the PBX through this
            // handler.
            pbxConfigStore.SettingsChanged += pbxConfigStore_SettingsChanged;

            tlsCertificateContainer.CertificatesChanged += tlsCertificateContainer_CertificatesChanged;
	    }

        /// <summary>
        /// Keeps the configurator's certificates in step with the container between full
        /// initializations.
        /// </summary>
        void tlsCertificateContainer_CertificatesChanged(object sender, EventArgs e)
        {
            pbxConfigurator.Certificates = tlsCertificateContainer.GetCertificates();
        }

        # region ICoreService Members

        /// <summary>
        /// InitPBX catches and logs its own errors. So the API and ringing group services still
        /// start, and CORESERVICE_STARTED is still logged, even if PBX initialization failed.
        /// </summary>
        public void Start()
        {
            logger.LogWithCode(PBXLogCodes.CORESERVICE_START, "PBX module");

            InitPBX();
            apiExtensionService.Start();
            ringingGroupService.Start();

            logger.LogWithCode(PBXLogCodes.CORESERVICE_STARTED, "PBX module");
        }

        /// <summary>
        /// The helper services are stopped before StopPBX stops the PBX and clears the wrappers.
        /// </summary>
        public void Stop ()
        {
            logger.LogWithCode(PBXLogCodes.CORESERVICE_STOP, "PBX module");

            musicOnHoldService.Stop();
            apiExtensionService.Stop();
            ringingGroupService.Stop();

            StopPBX();

            logger.LogWithCode(PBXLogCodes.CORESERVICE_STOPPED, "PBX module");
        }

        # endregion ICoreService Members

        # region INetworkChangeListener Members

        public void AddressAdded(string address)
        {
            lock (sync)
            {
                PBXConfig configuration = pbxConfigStore.Settings;

                bool needReinitialize = false;
                foreach (var portConfig in configuration.ListenedPorts)
                {
                    if (portConfig.LocalAddress == address && portConfig.Enabled)
                    {
                        needReinitialize = true;
                    }
                }

                if (needReinitialize)
                {
                    logger.InfoFormat("Reinitializing PBX because of a known address added: {0}", address);

                    // The restart goes through ThirdPartyPBXServiceRestart, not InitPBX.
                    ThirdPartyPBXServiceRestart.RestartPBX();
                }
            }
        }

        public void AddressRemoved(string address)
        {
            // nothing to do in this case
        }

        /// <summary>
        /// Moves every listened port bound to fromAddress onto toAddress and leaves all other ports
        /// as they were.
        /// </summary>
        public void AddressChanged(string fromAddress, string toAddress)
        {
            lock (sync)
            {
                PBXConfig configuration = pbxConfigStore.Settings;

                // Builds new TransportInfoConfig objects so the port objects already held in the
                // settings are not edited in place.
                var listenedPorts = new List<TransportInfoConfig>();
                foreach (var portConfig in configuration.ListenedPorts)
                {
                    listenedPorts.Add(new TransportInfoConfig(portConfig.LocalAddress, portConfig.TransportType, portConfig.Port, portConfig.Enabled));
                }

                foreach (var portConfig in listenedPorts)
                {
                    if (portConfig.LocalAddress == fromAddress)
                    {
                        portConfig.LocalAddress = toAddress;
                    }                    
                }

                // The whole list is replaced on the configuration before it is stored back.
                configuration.ListenedPorts = listenedPorts;

                //setting config excutes the shutdownand reconfiguration of the PBX
                pbxConfigStore.Settings = configuration;
            }
        }

        # endregion INetworkChangeListener Members

        /// <summary>
        /// Changes for which SIPNetworkEquals reports the old and new configs equal are ignored.
        /// Any other change reinitializes the running PBX.
        /// </summary>
        private void pbxConfigStore_SettingsChanged(object sender, ConfigurationChangedEventArgs<PBXConfig> e)
        {
            if (e.NewConfig.SIPNetworkEquals(e.OldConfig))
            {
                return;
            }

            InitPBX(reinitialize: true);
        }

        /// <summary>
        /// The whole body runs under sync inside one try. A failure at any step logs the message
        /// and skips every later step; for example, if pbx.Start throws, the wrappers keep pointing
        /// at their previous targets.
        /// </summary>
        private void InitPBX(bool reinitialize = false)
        {
            lock (sync)
            {
                try
                {
                    // Runs first because it may rewrite the stored listened ports. Its result
                    // forces Reinitialize even on the first Start.
                    bool ipAddressChanged = CheckAdressChanges();

                    CheckPortRange();

                    // Read after both checks so that the configuration includes any changes they
                    // made.
                    PBXConfig configuration = pbxConfigStore.Settings;

                    // The current extensions are captured before Reinitialize and Start and then
                    // added back into the started PBX.
                    var extensions = extensionContainer.GetExtensions();

                    if (reinitialize || ipAddressChanged)
                    {
                        pbx.Reinitialize(configuration);
                    }

                    pbx.Start();

                    foreach (IExtensionBase extension in extensions)
                    {
                        extensionContainer.TryAddExtension(extension);
                    }
                    
                    callManager.DialplanProvider = ServiceLocator.GetService<IPhoneSystemDialplanProvider>();
                    callManager.SetSessionMode(configuration);

                    // The call filter and transfer filter are replaced with new objects on every
                    // init.
                    ICallManagerExtensions mrpManager = pbx.GetPBXService<ICallManagerExtensions>();
                    mrpManager.CallFilter = new PBXUtil.PBXUtil();
                    // If DisableExtensionStatusCheck is set, the checker is set to null, so no
                    // checker remains from a previous init.
                    if (!configuration.DisableExtensionStatusCheck)
                        mrpManager.ExtensionStatusChecker = new ExtensionStatusChecker();
                    else
                        mrpManager.ExtensionStatusChecker = null;
                    mrpManager.TransferFilter = new TransferFilter();

                    // Each wrapper is pointed at the matching service of the current CaldeLio, so
                    // holders of a wrapper reach the live PBX.
                    pbxExtensionFactory.SetExtensionFactory(pbx.GetPBXService<IExtensionFactory>());

                    extensionContainer.SetCurrentExtensionContainer(pbx.GetPBXService<IExtensionContainer>());
                    callManager.SetCurrentPBXCallManager(pbx.GetPBXService<ICallManager>());
                    pbxCallFactory.SetCurrentPBXCallFactory(pbx.GetPBXService<IPBXCallFactory>());
                    pbxConfigurator.SetCurrentPBXConfigurator(pbx.GetPBXService<IConfigurator>());

                    notifierService.SetCurrentNotifierService(pbx.GetPBXService<INotifierService>());
                    pbxBackupService.SetCurrentBackupService(pbx.GetPBXService<ISIPBackupService>());

                    // Configure runs only after the configurator wrapper has been pointed at the
                    // new inner configurator.
                    pbxConfigurator.Configure(configuration);

                    // Certificates are applied after Configure.
                    pbxConfigurator.Certificates = tlsCertificateContainer.GetCertificates();
                }
                catch (Exception ex)
                {
                    // Only the exception message is logged, and the PBX may be left partly
                    // initialized.
                    logger.ErrorFormat("Error occured while Initializing the PBX (InitPBX {0}): {1}", false, ex.Message);
                }
            }
        }

        /// <summary>
        /// Stops pbx gracefully and then nulls five wrappers. The backup service and extension
        /// factory wrappers are not cleared, and pbx itself is kept so Start can reuse it.
        /// </summary>
        private void StopPBX()
        {
            try
            {
                if (pbx != null)
                {
                    pbx.StopGracefully();
                    extensionContainer.SetCurrentExtensionContainer(null);
                    callManager.SetCurrentPBXCallManager(null);
                    pbxCallFactory.SetCurrentPBXCallFactory(null);
                    pbxConfigurator.SetCurrentPBXConfigurator(null);

                    notifierService.SetCurrentNotifierService(null);
                }
            }
            catch (Exception ex)
            {
                logger.ErrorFormat("Error occured while stopping the PBX (StopPBX): {0}", ex.Message);
            }
        }

        /// <summary>
        /// Resets the RTP range to 5000–10000 when the minimum is not below the maximum, is
        /// negative, or is above 65535. For example, min 10000 and max 10000 triggers a reset,
        /// because equal values count as invalid.
        /// </summary>
        private void CheckPortRange()
        {
            try
            {
                var config = pbxConfigStore.Settings;
            
                logger.LogWithCode(PBXLogCodes.PORT_CHECK_START);
            
            if (config.MinRTPPort >= config.MaxRTPPort || config.MinRTPPort < 0 || config.MinRTPPort > 65535)
                {
                logger.LogWithCode(PBXLogCodes.PORT_CHECK_MIN_GTRE_MAX, config.MinRTPPort, config.MaxRTPPort);
                
                // Changed on the object returned by Settings; this method does not assign Settings
                // back.
                config.MinRTPPort = 5000;
                config.MaxRTPPort = 10000;
                }
            }
            catch (Exception ex)
            {
                logger.ErrorFormat("Error occured while checking the configured port range (CheckPortRange): {0}", ex.Message);
            }
        }

        /// <summary>
        /// Reconciles the listened-port addresses with the machine's current addresses and stores
        /// the result. It returns true only when the equal-count branch replaced at least one
        /// address.
        /// </summary>
        private bool CheckAdressChanges()
        {
            bool changed = false;

            try
            {
                logger.LogWithCode(PBXLogCodes.ADDRESS_CHECK_START);

                var config = pbxConfigStore.Settings;
                var localAddresses = GarmeNia.Util.NetworkHelper.GetAddresses();
                var configuredAddresses = new List<string>();

                // Ports added below reuse the port of the first listened entry, or 5060 when there
                // are no entries.
                int port = config.ListenedPorts.Count > 0 ? config.ListenedPorts[0].Port : 5060;

                // Builds the distinct configured addresses in first-seen order; their positions
                // are used for the pairing below.
                foreach (var listenedPort in config.ListenedPorts)
                {
                    if (!configuredAddresses.Contains(listenedPort.LocalAddress))
                    {
                        configuredAddresses.Add(listenedPort.LocalAddress);
                    }
                }

                // When the counts are equal, each configured address missing locally is paired by
                // index with a local address. For example, configured [A, B] and local [A, C] move
                // B's ports to C, because B is at index 1.
                if (localAddresses.Count() == configuredAddresses.Count())
                {
                    foreach (var different in configuredAddresses.Except(localAddresses))
                    {
                        changed = true;

                        string oldAddress = different;
                        string newAddress = localAddresses.ElementAt(configuredAddresses.IndexOf(different));
                        logger.LogWithCode(PBXLogCodes.ADDRESS_CHANGED, string.Format("address changed from {0} to {1}", oldAddress, newAddress));

                        foreach (var listenedPort in config.ListenedPorts)
                        {
                            if (listenedPort.LocalAddress == oldAddress)
                            {
                                listenedPort.LocalAddress = newAddress;
                            }
                        }
                    }
                }
                else if (configuredAddresses.Count != 0)
                {
                    // When the counts differ and at least one address is configured, each new
                    // local address gets an enabled UDP port, and ports on vanished addresses are
                    // removed. changed stays false here, and with no configured addresses nothing
                    // is touched.
                    var addressesChangedTo = localAddresses.Except(configuredAddresses).ToList();
                    if (addressesChangedTo.Count != 0)
                    {
                        logger.LogWithCode(PBXLogCodes.ADDRESS_CHANGED, string.Format("address(es) {0} added", string.Join(",", addressesChangedTo)));

                        foreach (string addressAndPort in addressesChangedTo)
                        {
                            config.ListenedPorts.Add(new TransportInfoConfig(addressAndPort, TransportType.Udp, port, true));
                        }
                    }

                    var addressesChangedFrom = configuredAddresses.Except(localAddresses).ToList();
                    if (addressesChangedFrom.Count != 0)
                    {
                        logger.LogWithCode(PBXLogCodes.ADDRESS_CHANGED, string.Format("address(es) {0} removed", string.Join(",", addressesChangedFrom)));

                        // Entries are collected first and removed afterwards so that ListenedPorts
                        // is not changed while it is being enumerated.
                        var toBeRemoved = new List<TransportInfoConfig>();

                        foreach (var item in addressesChangedFrom)
                        {
                            foreach (var configuredAddress in config.ListenedPorts)
                            {
                                if (configuredAddress.LocalAddress == item)
                                {
                                    toBeRemoved.Add(configuredAddress);
                                }
                            }
                        }

                        foreach (var addressAndPort in toBeRemoved)
                        {
                            config.ListenedPorts.Remove(addressAndPort);
                        }
                    }
                }

                // Stored back even when nothing changed.
                pbxConfigStore.Settings = config;
            }
            catch (Exception ex)
            {
                // The full exception text is logged, and the method returns whatever changed held
                // when the failure occurred.
                logger.LogWithCode(PBXLogCodes.ADDRESS_CHECK_ERROR, ex.ToString());
            }

            return changed;
        }
	}
}
