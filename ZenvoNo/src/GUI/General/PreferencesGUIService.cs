/*
 * Connects the preferences screen to the PBX's stored settings: Get gathers the PBX, logging and
 * "PBX" web server settings into one PreferencesConfig, and Modify writes an edited
 * PreferencesConfig back. Every service is resolved once in the constructor and reused by each
 * later call. Modify builds the PBX configuration as a new object, stores it, then hands that same
 * object to the configurator and the call manager. It then rewrites the stored web server bindings
 * only when they differ from the requested ports. Codec lists come from the configurator's known
 * codecs, keyed by payload type and labelled "Name (payloadType)".
 */
using log4net;
using VeltaBex.Config.PBX;
using VeltaBex.GUI.Abstract;
using VeltaBex.Media;
using GarmeNia;
using GarmeNia.License;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;
using GarmeNia.Util;
using GarmeNia.Util.Log;
using GarmeNia.WCF;
using EltaTor;
using EltaTor.Config;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenvoNo.GUI.General
{
    [WCFService(typeof(PreferencesGUIService), typeof(IPreferencesGUIService))]
    internal class PreferencesGUIService : IPreferencesGUIService, IGUIService<PreferencesConfig>
    {
        /// <summary>
        /// Each service field below is set once by the constructor from the ServiceLocator and is
        /// not reassigned anywhere in this class.
        /// </summary>
        private IPBXConfigStore _pbxConfigStore;
        private ILog _logger;
        private PBXConfigurator _pbxConfigurator;
        private IWebServerConfigStore _webServerConfigStore;
        private IWebServer _webServer;
        private ILogConfigStore _logSettings;
        private ILicenseManager _licenseManager;
        private PBXCallManager _callManager;

        public PreferencesGUIService()
        {
            _logger = LogManager.GetLogger("ZenvoNo.GUI.General.PreferencesGUIService");
            _pbxConfigStore = ServiceLocator.GetService<IPBXConfigStore>();
            _pbxConfigurator = ServiceLocator.GetService<PBXConfigurator>();
            _webServerConfigStore = ServiceLocator.GetService<IWebServerConfigStore>();
            _webServer = ServiceLocator.GetService<IWebServer>();
            _logSettings = ServiceLocator.GetService<ILogConfigStore>();
            _licenseManager = ServiceLocator.GetService<ILicenseManager>();
            _callManager = ServiceLocator.GetService<PBXCallManager>();
        }

        public PreferencesConfig Get()
        {
            var config = new PreferencesConfig();

            PBXConfig pbxConfig = _pbxConfigStore.Settings;

            // Each ListenedPorts entry is one address/transport pair, so the same address can
            // appear several times; the Contains check keeps ListenedAddress free of duplicates
            // and lists only addresses with at least one enabled entry.
            foreach (var item in pbxConfig.ListenedPorts)
            {
                if (!config.ListenedAddress.Contains(item.LocalAddress) && item.Enabled)
                {
                    config.ListenedAddress.Add(item.LocalAddress);
                }
                // TCP and UDP share ListenedPort, so the last TCP or UDP entry read wins. Flags
                // and ports are set even from disabled entries. For example, entries (A, UDP,
                // 5060, enabled) and (B, TLS, 5061, disabled) give ListenedAddress [A],
                // ListenedPort 5060, SecureListenedPort 5061, and both the UDP and TLS flags true.
                switch(item.TransportType)
                {
                    case Ozeki.Network.TransportType.TCP:
                        config.ListenedPort = item.Port;
                        config.TransportTypeTCP = true;
                        break;
                    case Ozeki.Network.TransportType.UDP:
                        config.ListenedPort = item.Port;
                        config.TransportTypeUDP = true;
                        break;
                    case Ozeki.Network.TransportType.TLS:
                        config.SecureListenedPort = item.Port;
                        config.TransportTypeTLS = true;
                        break;
                }
            }

            config.NetworkCapture = pbxConfig.NetworkCapturing;
            config.MaxRTPPort = pbxConfig.MaxRTPPort;
            config.MinRTPPort = pbxConfig.MinRTPPort;
            config.NATTraversalEnable = pbxConfig.NAT_TraversalEnable;

            config.NATPublicIP = pbxConfig.NAT_PublicIP;
            config.NATStunServerAddress = pbxConfig.NAT_StunServerAddress;

            try
            {
                // The stored method is held as a number and mapped onto the enum here; if the
                // conversion throws, the method shown is NONE.
                config.NATTraversalMethod = (PreferencesConfig.NATTraversalMethodType)pbxConfig.NAT_TraversalMethod;
            }
            catch (Exception)
            {
                config.NATTraversalMethod = PreferencesConfig.NATTraversalMethodType.NONE;
            }

            config.LearningMode = pbxConfig.LearningMode;
            config.ExtensionNameLength = pbxConfig.ExtensionNameLength;
            config.CustomLengthExtension = pbxConfig.CustomLengthExtension;


            config.AudioCodecs = GetSavedAudioCodecs();
            config.VideoCodecs = GetSavedVideoCodecs();


            config.VideoSupport = pbxConfig.VideoSupport;
            config.RelayedCalls = pbxConfig.RelayedCalls;


            // Logging options live in their own store, not in PBXConfig, and Modify writes them
            // back there.
            config.LogLevel = _logSettings.Settings.LogLevel;
            config.SIPLogEnabled = _logSettings.Settings.SIPLogEnabled;

            config.SmppServerPort = pbxConfig.SmppServerPort;

            config.EnableMusicOnHold = pbxConfig.EnableMusicOnHold;
            config.OnHoldFileName = pbxConfig.OnHoldFileName;

            config.TelephoneDetection = pbxConfig.TelephoneDetection;
            config.TtsLanguage = pbxConfig.TtsLanguage;

            config.IISUsed = pbxConfig.IISUsed;

            // "PBX" is the same key Modify uses when it replaces the web server entry. If no entry
            // exists, the HTTP and HTTPS fields keep their PreferencesConfig defaults.
            WebServerConfig webServerConfig = _webServerConfigStore.Get("PBX");
            if (webServerConfig != null)
            {
                // Only the first unsecured binding is reported, even if several exist.
                BindingInfo httpBindingInfo = webServerConfig.BindingInfos.FirstOrDefault(bindingInfo => !bindingInfo.IsSecured);
                if (httpBindingInfo != null)
                {
                    config.HttpServerPort = httpBindingInfo.ListenedPort;
                }

                // HttpsEnabled is switched on only when a secured binding exists, so the screen
                // shows HTTPS as off when there is none.
                BindingInfo httpsBindingInfo = webServerConfig.BindingInfos.FirstOrDefault(bindingInfo => bindingInfo.IsSecured);
                if (httpsBindingInfo != null)
                {
                    config.HttpsEnabled = true;
                    config.HttpsServerPort = httpsBindingInfo.ListenedPort;
                }
            }

            return config;
        }

        public string GetFullPath()
        {
            ILocationHelper location = ServiceLocator.GetService<ILocationHelper>();
            return location.GetInstallDirecoryLocation();
        }

        public bool LicenseIsActivated()
        {
            return _licenseManager.LicenseState == LicenseState.Activated;
        }

        public List<string> GetDisabledAdresses()
        {
            // An address is listed once per disabled entry, and Modify writes one entry per
            // selected transport. So an address left unchecked with TCP and UDP on appears twice.
            PBXConfig pbxConfig = _pbxConfigStore.Settings;
            List<string> disabledInterfaces = new List<string>();

            foreach (var item in pbxConfig.ListenedPorts)
            {
                if (!item.Enabled)
                {
                    disabledInterfaces.Add(item.LocalAddress);
                }
            }

            return disabledInterfaces;
        }

        public List<string> GetAvailableTTSVoices()
        {
            // Only the voice names are passed on; any other voice details from SpeechFactory are
            // dropped.
            return SpeechFactory.GetAvailableTTSVoices().Select(item => item.Name).ToList();
        }

        private Dictionary<int, string> GetSavedAudioCodecs()
        {
            PBXConfig pbxConfig = _pbxConfigStore.Settings;
            Dictionary<int, string> savedAudioCodecs = new Dictionary<int, string>();
            foreach (Ozeki.Media.Codec.CodecInfo codec in _pbxConfigurator.Codecs)
            {
                // The result is the overlap of the codecs the configurator knows and the payload
                // types saved in PBXConfig.Codecs. Saved payload types that the configurator does
                // not know are not shown. Dictionary.Add throws if two known codecs share a
                // payload type.
                if (codec.MediaType == Ozeki.Media.Codec.CodecMediaType.Audio && pbxConfig.Codecs.Contains(codec.PayloadType))
                    savedAudioCodecs.Add(codec.PayloadType, codec.CodecName + " (" + codec.PayloadType + ")");
            }

            return savedAudioCodecs;
        }

        private Dictionary<int, string> GetSavedVideoCodecs()
        {
            PBXConfig pbxConfig = _pbxConfigStore.Settings;
            Dictionary<int, string> savedVideoCodecs = new Dictionary<int, string>();
            foreach (Ozeki.Media.Codec.CodecInfo codec in _pbxConfigurator.Codecs)
            {
                if (codec.MediaType == Ozeki.Media.Codec.CodecMediaType.Video && pbxConfig.Codecs.Contains(codec.PayloadType))
                    savedVideoCodecs.Add(codec.PayloadType, codec.CodecName + " (" + codec.PayloadType + ")");
            }

            return savedVideoCodecs;
        }

        public Dictionary<int, string> GetAllAudioCodecs()
        {
            Dictionary<int, string> audioCodecs = new Dictionary<int, string>();
            foreach (Ozeki.Media.Codec.CodecInfo codec in _pbxConfigurator.Codecs)
            {
                // Unlike GetSavedAudioCodecs, this ignores the saved selection and offers every
                // audio codec the configurator knows.
                if (codec.MediaType == Ozeki.Media.Codec.CodecMediaType.Audio)
                    audioCodecs.Add(codec.PayloadType, codec.CodecName + " (" + codec.PayloadType + ")");
            }

            return audioCodecs;
        }

        public Dictionary<int, string> GetAllVideoCodecs()
        {
            Dictionary<int, string> videoCodecs = new Dictionary<int, string>();
            foreach (Ozeki.Media.Codec.CodecInfo codec in _pbxConfigurator.Codecs)
            {
                // Payload type 34 is left out of the selectable video codecs.
                if (codec.PayloadType != 34 && codec.MediaType == Ozeki.Media.Codec.CodecMediaType.Video)
                    videoCodecs.Add(codec.PayloadType, codec.CodecName + " (" + codec.PayloadType + ")");
            }

            return videoCodecs;
        }

        private void AddAddressToConfig(PBXConfig config, string address)
        {
        }

        public bool Modify(PreferencesConfig preferencesConfig)
        {
            // A fresh PBXConfig is built rather than editing the stored one. Any PBXConfig field
            // not assigned below ends up with a new instance's value instead of the previously
            // saved value.
            var pbxConfig = new PBXConfig();
            pbxConfig.ListenedPorts.Clear();

            // Entries are created only for addresses NetworkHelper reports; a selected address it
            // does not return is dropped. With addresses A and B, only A selected, and TCP plus
            // TLS ticked, four entries result: A/TCP and A/TLS enabled, B/TCP and B/TLS disabled.
            foreach(string address in NetworkHelper.GetAddresses())
            {
                if (preferencesConfig.ListenedAddress.Contains(address))
                {
                    if (preferencesConfig.TransportTypeTCP)
                        pbxConfig.ListenedPorts.Add(new TransportInfoConfig(address, Ozeki.Network.TransportType.TCP, preferencesConfig.ListenedPort, true));
                    if (preferencesConfig.TransportTypeUDP)
                        pbxConfig.ListenedPorts.Add(new TransportInfoConfig(address, Ozeki.Network.TransportType.UDP, preferencesConfig.ListenedPort, true));
                    if (preferencesConfig.TransportTypeTLS)
                        pbxConfig.ListenedPorts.Add(new TransportInfoConfig(address, Ozeki.Network.TransportType.TLS, preferencesConfig.SecureListenedPort, true));
                }
                else
                {
                    if (preferencesConfig.TransportTypeTCP)
                        pbxConfig.ListenedPorts.Add(new TransportInfoConfig(address, Ozeki.Network.TransportType.TCP, preferencesConfig.ListenedPort, false));
                    if (preferencesConfig.TransportTypeUDP)
                        pbxConfig.ListenedPorts.Add(new TransportInfoConfig(address, Ozeki.Network.TransportType.UDP, preferencesConfig.ListenedPort, false));
                    if (preferencesConfig.TransportTypeTLS)
                        pbxConfig.ListenedPorts.Add(new TransportInfoConfig(address, Ozeki.Network.TransportType.TLS, preferencesConfig.SecureListenedPort, false));
                }

            }

            pbxConfig.NetworkCapturing = preferencesConfig.NetworkCapture;
            pbxConfig.MaxRTPPort = preferencesConfig.MaxRTPPort;
            pbxConfig.MinRTPPort = preferencesConfig.MinRTPPort;
            pbxConfig.NAT_TraversalEnable = preferencesConfig.NATTraversalEnable;
            // When NAT traversal is disabled, the method is stored as 0 whatever the screen sent,
            // while the STUN address and public IP below are still saved.
            pbxConfig.NAT_TraversalMethod = (int)preferencesConfig.NATTraversalMethod;

            if (preferencesConfig.NATTraversalEnable == false)
            {
                pbxConfig.NAT_TraversalMethod = 0;
            }

            pbxConfig.NAT_StunServerAddress = preferencesConfig.NATStunServerAddress;
            pbxConfig.NAT_PublicIP = preferencesConfig.NATPublicIP;
            pbxConfig.LearningMode = preferencesConfig.LearningMode;
            pbxConfig.ExtensionNameLength = preferencesConfig.ExtensionNameLength;
            pbxConfig.CustomLengthExtension = preferencesConfig.CustomLengthExtension;
            pbxConfig.SmppServerPort = preferencesConfig.SmppServerPort;

            // Audio payload types are added before video ones. Both helpers may add defaults to
            // the caller's dictionaries when those are empty.
            pbxConfig.Codecs.Clear();
            SetSelectedAudioCodecs(preferencesConfig, pbxConfig);
            SetSelectedVideoCodecs(preferencesConfig, pbxConfig);


            pbxConfig.VideoSupport = preferencesConfig.VideoSupport;
            pbxConfig.RelayedCalls = preferencesConfig.RelayedCalls;

            // The log level and SIP log flag go to the log store together with NetworkCapture,
            // which is also saved into PBXConfig above.
            _logSettings.Settings = new LogConfig(preferencesConfig.LogLevel, preferencesConfig.NetworkCapture, preferencesConfig.SIPLogEnabled);
            pbxConfig.TelephoneDetection = preferencesConfig.TelephoneDetection;
            pbxConfig.TtsLanguage = preferencesConfig.TtsLanguage;
            pbxConfig.IISUsed = preferencesConfig.IISUsed;

            pbxConfig.EnableMusicOnHold = preferencesConfig.EnableMusicOnHold;
            if (!string.IsNullOrEmpty(preferencesConfig.OnHoldFileName))
            {
                pbxConfig.OnHoldFileName = preferencesConfig.OnHoldFileName;
            }
            else
            {
                pbxConfig.OnHoldFileName = pbxConfig.OnHoldFileName;
            }

            // The new settings are stored first. The configurator and the call manager then
            // receive that same object, so the running PBX matches what was saved.
            _pbxConfigStore.Settings = pbxConfig;
            _pbxConfigurator.Configure(pbxConfig);
            _callManager.SetSessionMode(pbxConfig);

            WebServerConfig webServerConfig = _webServerConfigStore.Get("PBX");
            bool webServerConfigMismatch = false;

            if (webServerConfig != null)
            {
                // A mismatch means the requested ports differ from what is stored: no unsecured
                // binding on HttpServerPort, no secured binding on HttpsServerPort while HTTPS is
                // on, or any secured binding while HTTPS is off.
                BindingInfo httpBindingInfo = webServerConfig.BindingInfos.FirstOrDefault(item => !item.IsSecured && item.ListenedPort == preferencesConfig.HttpServerPort);
                if (httpBindingInfo == null)
                {
                    webServerConfigMismatch = true;
                }

                if (preferencesConfig.HttpsEnabled)
                {
                    BindingInfo httpsBindingInfo = webServerConfig.BindingInfos.FirstOrDefault(item => item.IsSecured && item.ListenedPort == preferencesConfig.HttpsServerPort);
                    if (httpsBindingInfo == null)
                    {
                        webServerConfigMismatch = true;
                    }
                }
                else
                {
                    // With HTTPS turned off, any secured binding left over counts as a mismatch,
                    // so it gets removed. For example, bindings {80 plain, 443 secured} with
                    // HttpsEnabled false are replaced by a single plain binding on HttpServerPort.
                    BindingInfo httpsBindingInfo = webServerConfig.BindingInfos.FirstOrDefault(item => item.IsSecured);
                    if (httpsBindingInfo != null)
                    {
                        webServerConfigMismatch = true;
                    }
                }
            }
            else
            {
                webServerConfigMismatch = true;
            }


            // On a mismatch, the old entry is removed and a new "PBX" entry is written. It holds
            // the secured binding first when HTTPS is on, then the plain HTTP binding. Bindings
            // that already match are left alone.
            if (webServerConfigMismatch)
            {
                if (webServerConfig != null)
                {
                    _webServerConfigStore.Remove(webServerConfig);
                }

                List<BindingInfo> bindingInfos = new List<BindingInfo>();

                if (preferencesConfig.HttpsEnabled)
                {
                    bindingInfos.Add(new BindingInfo(preferencesConfig.HttpsServerPort, true));
                }

                bindingInfos.Add(new BindingInfo(preferencesConfig.HttpServerPort, false));
                _webServerConfigStore.AddOrModify(new WebServerConfig("PBX", bindingInfos));
            }




            // The shown code returns true on every path that does not throw.
            return true;
        }

        private void SetSelectedVideoCodecs(PreferencesConfig preferencesConfig, PBXConfig pbxConfig)
        {
            try
            {
                // An empty selection falls back to payload type 99, and that fallback is written
                // into the caller's VideoCodecs as well.
                if (preferencesConfig.VideoCodecs.Count == 0)
                    preferencesConfig.VideoCodecs.Add(99, "H264 (99)");

                foreach (var codec in preferencesConfig.VideoCodecs)
                {
                    int payloadType = codec.Key;
                    // Only payload types the configurator can resolve are saved; unknown keys are
                    // skipped. An exception stops the loop, but types added before it stay in
                    // pbxConfig.Codecs.
                    if (_pbxConfigurator.GetCodecInfo(payloadType) != null)
                    {
                        pbxConfig.Codecs.Add(payloadType);
                    }
                }
            }
            catch(Exception)
            {
            }
        }

        private void SetSelectedAudioCodecs(PreferencesConfig preferencesConfig, PBXConfig pbxConfig)
        {
            // An empty audio selection is replaced by four default payload types (8, 9, 0, 101),
            // added to the caller's AudioCodecs before they are copied.
            if (preferencesConfig.AudioCodecs.Count == 0)
            {
                preferencesConfig.AudioCodecs.Add(8, "PCMA (8)");
                preferencesConfig.AudioCodecs.Add(9, "G722 (9)");
                preferencesConfig.AudioCodecs.Add(0, "PCMU (0)");
                preferencesConfig.AudioCodecs.Add(101, "telephone-event (101)");
            }
            try
            {
                foreach (var codec in preferencesConfig.AudioCodecs)
                {
                    int payloadType = codec.Key;
                    if (_pbxConfigurator.GetCodecInfo(payloadType) != null)
                    {
                        pbxConfig.Codecs.Add(payloadType);
                    }
                }
            }
            catch(Exception)
            {
            }
        }


        /// <summary>
        /// GetSettings and SaveSettings are the generic IGUIService entry points and simply forward
        /// to Get and Modify.
        /// </summary>
        public PreferencesConfig GetSettings()
        {
            return Get();
        }

        /// <summary>
        /// Modify's return value is discarded here.
        /// </summary>
        public void SaveSettings(PreferencesConfig config)
        {
            Modify(config);
        }
    }
}
