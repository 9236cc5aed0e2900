// Stand-in for the maker's SIP/media engine (VoIPSDK): the in-memory SIP extensions (a registered phone, a SIP
// trunk, a SIP client account at a provider). They keep what the SIP layer (SIP/SIPLayer.cs) learns: contact,
// transport, registration. Passwords are checked against the digest check that layer attaches; without one
// a password check fails.
using System;
using System.Net;
using Ozeki.VoIP.PBX.Extensions;
using Ozeki.VoIP.PBX.Extensions.SIP;
using Ozeki.VoIP.SIP;
using Ozeki.VoIP.SIP.Authentication;

namespace Ozeki.VoIP.Engine
{
    internal class SIPExtension : ISIPExtension
    {
        public SIPExtension(string extensionID, string authName, string type)
        {
            ExtensionID = extensionID; AuthName = authName; Type = type;
            InstanceInfo = new SIPInstanceInfo();
            BaseConfig = new SIPExtensionBaseConfig();
        }

        public string ExtensionID { get; private set; }
        public string Type { get; private set; }
        public string AuthName { get; set; }
        public SIPInstanceInfo InstanceInfo { get; private set; }
        public SIPExtensionBaseConfig BaseConfig { get; private set; }
        internal bool IsTrunk { get; set; }
        internal DateTime? LastRegisterDate { get; set; }

        /// <summary>Set by the SIP layer: checks the digest of the current request for (authName, password).</summary>
        internal Func<string, string, RequestAuthenticationInfo, bool> DigestCheck { get; set; }

        /// <summary>Messages to a SIP extension go out over SIP (the SIP layer listens here).</summary>
        internal event EventHandler<VoIPEventArgs<Message>> MessageToSend;

        public AuthenticationResult CheckPassword(string authName, string password, RequestAuthenticationInfo info)
        {
            if (!string.IsNullOrEmpty(AuthName) && !string.Equals(authName, AuthName, StringComparison.Ordinal))
                return new AuthenticationResult(false, "Wrong authentication name");
            var check = DigestCheck;
            if (check == null) return new AuthenticationResult(false, "No credentials in the request");
            return check(authName, password, info) ? new AuthenticationResult(true) : new AuthenticationResult(false, "Wrong password");
        }

        public void OnMessageReceived(Message message)
        {
            var handler = MessageToSend;
            if (handler != null) handler(this, new VoIPEventArgs<Message>(message));
        }

        /// <summary>True for an outside line: a SIP trunk or a SIP client (provider) account, also behind a wrapper.</summary>
        internal static bool IsLine(IExtensionBase extension)
        {
            var wrapper = extension as SIPExtensionWrapper;
            if (wrapper != null) extension = wrapper.Inner;
            var sip = extension as SIPExtension;
            return extension is ISIPClientExtension || (sip != null && sip.IsTrunk);
        }

        public override string ToString() { return ExtensionID + " (" + Type + ")"; }
    }

    internal class SIPClientExtension : SIPExtension, ISIPClientExtension
    {
        RegState regState = RegState.NotRegistered;

        public SIPClientExtension(string extensionID, PhoneLineConfiguration config)
            : base(extensionID, config.SIPAccount.AuthName, "SIPClient")
        {
            Config = config;
            RegistrationInfo = new RegistrationInfo();
            InstanceInfo.Identity = new SIPAddress(config.SIPAccount.DisplayName, config.SIPAccount.UserName, config.SIPAccount.DomainServerHost);
        }

        public event EventHandler<RegistrationStateChangedArgs> RegistrationStateChanged;
        public SIPAccount SIPAccount { get { return Config.SIPAccount; } }
        public PhoneLineConfiguration Config { get; private set; }
        public RegState RegState { get { return regState; } }
        public RegistrationInfo RegistrationInfo { get; private set; }

        internal void SetRegState(RegState state, RegError error = RegError.None, string reason = null)
        {
            regState = state;
            RegistrationInfo.ReasonPhrase = reason;
            var handler = RegistrationStateChanged;
            if (handler != null) handler(this, new RegistrationStateChangedArgs(state, error, reason));
        }
    }
}
