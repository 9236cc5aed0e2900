/*
 * WCF service behind the VoIP provider GUI pages. It describes the provider type (names, icons,
 * category), builds new configs with default audio and video codec lists, and reports live state.
 * A running provider is found in the PBX extension container as a SIP client extension under its
 * config ID. Its status combines the stored config with that extension's registration state. The
 * configurator, extension container and license manager are fetched once from the service locator
 * in the constructor.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ozeki.Media.Codec;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Extensions;
using VeltaBex.GUI.Abstract;
using VeltaBex.GUI.Extension;
using GarmeNia.License;
using GarmeNia.ServiceLocator;
using GarmeNia.WCF;
using log4net;
using VoIPProviderPlugin.Config;
using Ozeki.VoIP.PBX.Configuration;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.SIP;
using EltaTor;

namespace VoIPProviderPlugin.GUI
{
    // IVoIPProvidersGUIService: the WCF contract is in IVoIPProvidersGUIService.cs.

    [DataContract]
    public class VoIPProviderInfo
    {
        /// <summary>
        /// Set from the user agent name and version the remote server reported during registration;
        /// both members are serialized for the WCF client.
        /// </summary>
        [DataMember]
        public string ServerName { get; set; }

        [DataMember]
        public string ServerVersion { get; set; }
    }
    
    [WCFService(typeof(VoIPExtensionProvider), typeof(IVoIPProvidersGUIService))]
    class VoIPExtensionProvider : AbstractExtensionProvider<IVoIPProviderConfigStore, VoIPProviderSettings,
                                           VoIPProviderConfig>, IVoIPProvidersGUIService
    {
        private readonly ILog logger;
        private readonly IConfigurator pbxConfigurator;
        private readonly IExtensionContainer extensionContainer;
        private readonly ILicenseManager licenseManager;

        public VoIPExtensionProvider()
        {
            // This logger has a fixed name; each line's own logger is named through GetLoggerId
            // instead.
            logger = LogManager.GetLogger("VoIPProviderPlugin.VoIPProvidersGUIService");
            pbxConfigurator = ServiceLocator.GetService<IConfigurator>();
            extensionContainer = ServiceLocator.GetService<IExtensionContainer>();
            licenseManager = ServiceLocator.GetService<ILicenseManager>();
        }

        public override string DisplayName
        {
            get { return "VoIP provider"; }
        }

        public override string ShortDescription
        {
            get { return "Connect your system to a VoIP service to make cheap telephone calls over the Internet."; }
        }

        public override string LongDescription
        {
            get { return "VoIP service provider connection can be used to connect to an Internet telephony service provider (ITSP) that offers digital telecommunications services based on VoIP."; }
        }

	public override string ConfigGuideURL
        {
            get { return @"http://www.voipguide.example/voip-telephone-networks-720.html"; }
        }

        public override string CategoryIcon
        {
            get { return @"DllResources/VoIPProviderPlugin/GUI/Content/line_voipprovider.png"; }
        }

        public override string EnabledIcon
        {
            get { return @"DllResources/VoIPProviderPlugin/GUI/Content/line_voipprovider_ok.png"; }
        }

        public override string DisabledIcon
        {
            get { return @"DllResources/VoIPProviderPlugin/GUI/Content/line_voipprovider_disable.png"; }
        }

        public override string DisconnectedIcon
        {
            get { return @"DllResources/VoIPProviderPlugin/GUI/Content/line_voipprovider_error.png"; }
        }

        /// <summary>
        /// Per-line log names come from the static GetLoggerId, so the event listener can build the
        /// same name without an instance of this class.
        /// </summary>
        public override string GetLoggerName(string id)
        {
            return GetLoggerId(id);
        }

        public override ExtensionType ExtensionType
        {
            get { return ExtensionType.OutsideLine; }
        }

        public override string DefaultIdPrefix
        {
            get { return "VoipService"; }
        }

        public override string TypeName
        {
            get { return "VoIPProvider"; }
        }

        protected override string DetailsControllerName
        {
            get { return VoIPProviderDetailsController.ControllerName; }
        }

        public override string CategoryName
        {
            get { return "Standard connections"; }
        }

        public override int CategoryItemOrder
        {
            get { return 1; }
        }

        public override int CategoryOrder
        {
            get { return 0; }
        }

        /// <summary>
        /// Example: id "VoipService1" gives "OutsideLine.VoIPProvider.VoipService1".
        /// </summary>
        public static string GetLoggerId(string id)
        {
            return "OutsideLine.VoIPProvider." + id;
        }

        /// <summary>
        /// Starts from the base skeleton and appends the default payload types. A new provider
        /// therefore begins with payloads 0, 8, 9 and 101 for audio and 99 for video, in that
        /// order.
        /// </summary>
        public VoIPProviderConfig GetSkeleton()
        {
            var result = base.GetSkeleton();
            var audioCodecPayloads = GetDefaultCodecPayloadTypes(CodecMediaType.Audio);
            foreach (var payload in audioCodecPayloads)
            {
                result.AudioCodecIds.Add(payload);
            }
            var videoCodecPayloads = GetDefaultCodecPayloadTypes(CodecMediaType.Video);
            foreach (var payload in videoCodecPayloads)
            {
                result.VideoCodecIds.Add(payload);
            }
            return result;
        }

        public IEnumerable<CodecInfo> GetSupportedCodecs(CodecMediaType mediaType)
        {
            // Filters the configurator's full codec list by media type and keeps its order; a type
            // with no codecs yields an empty list.
            var supportedCodecs = new List<CodecInfo>();

            foreach (var codec in pbxConfigurator.Codecs)
            {
                if (codec.MediaType == mediaType)
		{
                    supportedCodecs.Add(codec);
		}
            }

            return supportedCodecs;
        }

        /// <summary>
        /// Any media type other than Audio or Video gets an empty list.
        /// </summary>
        public IEnumerable<int> GetDefaultCodecPayloadTypes(CodecMediaType mediaType)
        {
            var result = new List<int>();
            if (mediaType == CodecMediaType.Audio)
            {
                result.Add(0);   // PCMU
                result.Add(8);   // PCMA
                result.Add(9);   // G.722
                result.Add(101); // RFC2833
            }
            else if (mediaType == CodecMediaType.Video)
            {
                result.Add(99);
            }

            return result;
        }

        public VoIPProviderInfo GetVoIPProviderInfo(string id)
        {
            // Returns null when no extension has this ID or the extension is not a SIP client
            // extension.
            var extension = extensionContainer.GetExtension(id) as ISIPClientExtension;
            if (extension == null)
            {
                return null;
            }

            return new VoIPProviderInfo
                       {
                           ServerName = extension.RegistrationInfo.UserAgentName,
                           ServerVersion = extension.RegistrationInfo.UserAgentVersion
                       };

        }

        /// <summary>
        /// True only in the Activated state; any other license state gives false.
        /// </summary>
        public bool LicenseIsActivated()
        {
            return licenseManager.LicenseState == LicenseState.Activated;
        }

        /// <summary>
        /// The checks run in a fixed order. A missing config means NotFound and a disabled config
        /// means Disabled. Only an enabled config with no running SIP client extension counts as
        /// Disconnected, and the registration state decides everything else.
        /// </summary>
        public override ExtensionGUIStatus GetExtensionStatus(string id)
        {
            var config = configStore.Get(id);
            var extension = GetExtension(id);
            if (config == null)
            {
                return new ExtensionGUIStatus(ExtensionGUIStatusType.NotFound, StatusNotFound);
            }

            if (config.Enabled == false)
            {
                return new ExtensionGUIStatus(ExtensionGUIStatusType.Disabled, StatusDisabled);
            }

            if (extension == null)
            {
                return new ExtensionGUIStatus(ExtensionGUIStatusType.Disconnected, StatusDisconnected);
            }

            switch (extension.RegState)
            {
                case RegState.NotRegistered:
                    return new ExtensionGUIStatus(ExtensionGUIStatusType.Disconnected, "Disconnected.");
                // The registrar's reason phrase is appended: a phrase of "Forbidden" would show as
                // "Error occurred, Forbidden".
                case RegState.Error:
                    return new ExtensionGUIStatus(ExtensionGUIStatusType.Disconnected,
                                                  string.Format("Error occurred, {0}",
                                                                extension.RegistrationInfo.ReasonPhrase));
                case RegState.RegistrationSucceeded:
                    // Success without required registration still counts as Enabled; only the
                    // message drops the word Registered.
                    if (extension.Config.SIPAccount.RegistrationRequired)
                    {
                        return new ExtensionGUIStatus(ExtensionGUIStatusType.Enabled, "Registered, ready for calls");
                    }
                    else
                    {
                        return new ExtensionGUIStatus(ExtensionGUIStatusType.Enabled, "Ready for calls");
                    }
                // Any other registration state falls back to the not-found status.
                default:
                    return new ExtensionGUIStatus(ExtensionGUIStatusType.NotFound, StatusNotFound);
            }
        }

        /// <summary>
        /// Same lookup as GetVoIPProviderInfo; null when the ID has no SIP client extension.
        /// </summary>
        private ISIPClientExtension GetExtension(string id)
        {
            return extensionContainer.GetExtension(id) as ISIPClientExtension;
        }

        protected override string GetClientInfo(string id)
        {
            var provider = extensionContainer.GetExtension(id) as ISIPClientExtension;
            if (provider == null)
            {
                return string.Empty;
            }
            if (provider.SIPAccount == null)
            {
                return string.Empty;
            }
            return string.Format("{0}@{1}", provider.SIPAccount.UserName, provider.SIPAccount.DomainServerHost);
        }
    }
}
