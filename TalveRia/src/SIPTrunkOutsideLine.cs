using Ozeki.VoIP;
using Ozeki.VoIP.SIP;
using Ozeki.VoIP.RTP;
using Ozeki.VoIP.Media;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Extensions;
using Ozeki.VoIP.PBX.Extensions.SIP;
using VeltaBex.Config.SIPTrunk;
using VeltaBex.Config.SIP;
using Ozeki.Network;
using System.Collections.Generic;
using VeltaBex;
using Ozeki.VoIP.SIP.Authentication;

namespace TalveRia
{
    /// <summary>
    /// The runtime representation of sip trunk similar to sip device. The sip trunk is an outside line 
    /// for the PBX because it has phone numbers and a line outside from the organization and is used
    /// for communication with the pstn.
    /// </summary>
    class SIPTrunkOutsideLine : SIPExtensionWrapper, ISIPTrunkExtension, ISIPOutsideLine
    {
        /// <summary>
        /// The type of the sip trunk.
        /// </summary>
        public const string TypeName = "PSTNDevice";

        #region Public Members

        public ISIPExtension Extension { get; set; }

        /// <summary>
        /// SIPTrunk mode accepts any credentials. Every other mode defers to the wrapped
        /// extension's check.
        /// </summary>
        public override AuthenticationResult CheckPassword(string authName, string password, RequestAuthenticationInfo authInfo)
        {
            if (pstnConfig.Mode == PSTNMode.SIPTrunk)
                return new AuthenticationResult(true);

            return base.CheckPassword(authName, password, authInfo);
        }

        public SIPTrunkOutsideLine(ISIPExtension extension, PSTNConfig pstnConfig):
			base(extension)
		{
            this.pstnConfig = pstnConfig;
            // Only SIPClient mode needs authentication, which matches CheckPassword accepting
            // everything in SIPTrunk mode.
            AuthenticationRequired = pstnConfig.Mode == PSTNMode.SIPClient;
            Extension = extension;
            LineId = pstnConfig.ID;

            // The mapper must exist before Modify writes to it. It is installed once as the
            // extension's outbound mapping, so Modify updates it in place.
            outboundSIPMapper = new OutboundSIPMapper();
            extension.BaseConfig.OutboundCallMapping = this.outboundSIPMapper;

			// Modify runs last because it needs outboundSIPMapper and Extension to be set.
			Modify(pstnConfig);
		}

        /// <summary>
        /// Gets the extension ID of this PBX extension.
        /// For local extensions, the extension id is equal to the extension's SIP username.
        /// For remote extensions, this id is NOT equal to the sip username in most cases.
        /// </summary>
        /// <example>"1000" for local extensions, "abc" for remote extensions</example>
        public override string ExtensionID
        {
            // Read from the current configuration, so the ID follows any later Modify call.
            get { return pstnConfig.ID; }
        }

        /// <summary>
        /// Gets the extension SIP type such as SIPClient or IPPhone. 
        /// The property returns the string value or identifier of the SIP extension type.
        /// </summary>
        public override string Type
        {
            get { return TypeName; }
        }

        /// <summary>
        /// Gets or sets the line id of the pstn device.
        /// </summary>
        public string LineId { get; private set; }

        /// <summary>
        /// Gets or sets the authentication required state of the pstn device.
        /// True when the sip trunk is required to authenticate, otherwise false.
        /// </summary>
        public bool AuthenticationRequired { get; set; }

        #endregion
        #region Public Methods

        /// <summary>
        /// Gets the phone numbers that are asigned to the SIP trunk interface. 
        /// The list can be empty if the SIP trunk does not support the DID service type.
        /// </summary>
        public IEnumerable<string> GetPhoneNumbers()
        {
            // Always empty, whatever the configuration says.
            return new List<string>();
        }

        /// <summary>
        /// Checks the password from the authentication info.
        /// </summary>
        /// <param name="authInfo">Information about the server request authentication.</param>
        public AuthenticationResult CheckPassword(RequestAuthenticationInfo authInfo)
        {
            if (pstnConfig.Mode == PSTNMode.SIPTrunk)
                return new AuthenticationResult(true);

            // Checks the request against the stored configuration credentials, not against the
            // extension's own settings.
            return Extension.CheckPassword(pstnConfig.AuthorizationName, pstnConfig.Password, authInfo);
        }

        /// <summary>
        /// Modifies the sip trunk with the specified configuration.
        /// </summary>
        /// <param name="config">The configuration to modify the sip trunk with.</param>
        public void Modify(PSTNConfig config)
        {
            this.pstnConfig = config;
            this.outboundSIPMapper.Mappings = config.OutboundParameterMapping;
            // For example, gateway "gw" with port 5060 gives "gw:5060".
            this.outboundSIPMapper.GatewayAddress = string.Format("{0}:{1}", config.GatewayAddress, config.GatewayPort);
            this.outboundSIPMapper.Username = config.Username;
            this.outboundSIPMapper.AuthName = config.AuthorizationName;
            this.outboundSIPMapper.LineId = config.ID;
            // The inbound mapping is rebuilt on the current Extension, while the outbound mapper
            // object stays the same.
            this.Extension.BaseConfig.InboundCallMapping = config.InboundParameterMapping.ToInboundCallMapping();
        }
        #endregion

        #region Private Member
        private PSTNConfig pstnConfig;
        private OutboundSIPMapper outboundSIPMapper;
        #endregion
    }
}
