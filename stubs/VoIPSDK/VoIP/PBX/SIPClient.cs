// Stand-in for the maker's SIP/media engine (VoIPSDK): SIP accounts, SIP client (provider) and SIP trunk extensions.
// Written from how this project's code uses them; see README "Stand-ins". The SIP layer (SIP/SIPLayer.cs) registers the accounts.
using System;
using Ozeki.VoIP.PBX.Session;
using Ozeki.VoIP.SIP;
using Ozeki.VoIP.SIP.Authentication;

namespace Ozeki.VoIP
{
    public class SIPAccount
    {
        public SIPAccount(bool registrationRequired, string displayName, string userName, string authName, string password, string domainServerHost, string outboundProxy)
        {
            RegistrationRequired = registrationRequired; DisplayName = displayName; UserName = userName; AuthName = authName;
            Password = password; DomainServerHost = domainServerHost; OutboundProxy = outboundProxy;
        }
        public bool RegistrationRequired { get; private set; }
        public string DisplayName { get; private set; }
        public string UserName { get; private set; }
        public string AuthName { get; private set; }
        public string Password { get; private set; }
        public string DomainServerHost { get; private set; }
        public string OutboundProxy { get; private set; }
    }

    public partial class PhoneLineConfiguration
    {
        public NatConfiguration NatConfig { get; set; }
    }

    public enum RegState { NotRegistered, RegistrationRequested, RegistrationSucceeded, UnregRequested, Error }

    public enum RegError { None, AlreadyLeft, ServiceUnavailable, ServiceResourceMissing, Busy, Timeout, Forbidden, NotFound }

    public static class RegStateEx
    {
        public static bool IsRegistered(this RegState state) { return state == RegState.RegistrationSucceeded; }
    }

    public class RegistrationStateChangedArgs : EventArgs
    {
        public RegistrationStateChangedArgs(RegState state, RegError error, string reasonPhrase) { State = state; Error = error; ReasonPhrase = reasonPhrase; }
        public RegState State { get; private set; }
        public RegError Error { get; private set; }
        public string ReasonPhrase { get; private set; }
    }
}

namespace Ozeki.VoIP.PBX.Extensions
{
    /// <summary>Header mappings used when calls cross a SIP line.</summary>
    public class SIPExtensionBaseConfig
    {
        public IOutboundCallHeaderMapping OutboundCallMapping { get; set; }
        public InboundCallHeaderMapping InboundCallMapping { get; set; }
    }

    public class RegistrationInfo
    {
        public string UserAgentName { get; set; }
        public string UserAgentVersion { get; set; }
        public string ReasonPhrase { get; set; }
    }

    /// <summary>The PBX registered as a client at a SIP provider.</summary>
    public interface ISIPClientExtension : ISIPExtension
    {
        event EventHandler<RegistrationStateChangedArgs> RegistrationStateChanged;
        SIPAccount SIPAccount { get; }
        PhoneLineConfiguration Config { get; }
        RegState RegState { get; }
        RegistrationInfo RegistrationInfo { get; }
    }
}
