// Stand-in for the maker's SIP/media engine (VoIPSDK): extension types (Ozeki.VoIP.PBX.Extensions*).
// Written from how this project's code uses them; see README "Stand-ins".
using System;
using System.Net;
using Ozeki.Network;
using TransportType = Ozeki.Network.TransportType;
using Ozeki.VoIP.PBX.Session;
using Ozeki.VoIP.SIP;
using Ozeki.VoIP.SIP.Authentication;
using Ozeki.VoIP.PBX.Extensions;

namespace Ozeki.VoIP.PBX.Extensions
{
    /// <summary>An extension the engine hands calls to by calling OnCalled.</summary>
    public interface IExtension : IExtensionBase
    {
        void OnCalled(IPBXCall call, IncomingCallParams callParams);
    }

    public class ExtensionTransportInfo
    {
        public IPEndPoint RemoteEndPoint { get; set; }
        public IPEndPoint LocalEndPoint { get; set; }
        public TransportType Protocol { get; set; }
    }

    public class RegInfo
    {
        public bool IsRegistered { get; set; }
        public int Expires { get; set; }
    }

    public class SIPInstanceInfo
    {
        public SIPInstanceInfo() { Transport = new ExtensionTransportInfo(); RegInfo = new RegInfo(); }
        public ExtensionTransportInfo Transport { get; set; }
        public SIPAddress Contact { get; set; }
        public SIPAddress Identity { get; set; }
        public RegInfo RegInfo { get; set; }
        public string UserAgent { get; set; }
    }

    /// <summary>An extension that registers over SIP.</summary>
    public interface ISIPExtension : IExtensionBase
    {
        string AuthName { get; }
        SIPInstanceInfo InstanceInfo { get; }
        SIPExtensionBaseConfig BaseConfig { get; }
        AuthenticationResult CheckPassword(string authName, string password, RequestAuthenticationInfo info);
    }

    /// <summary>The SIP identity an extension appears with (user@domain).</summary>
    public class Account
    {
        public Account(string userName, string displayName, string domain) { UserName = userName; DisplayName = displayName; Domain = domain; }
        public string UserName { get; private set; }
        public string DisplayName { get; private set; }
        public string Domain { get; private set; }
        public SIPAddress ToSIPAddress() { return new SIPAddress(DisplayName, UserName, Domain); }
    }

    public class SIPExtensionConfiguration
    {
        public SIPExtensionConfiguration(string extensionID) { ExtensionID = extensionID; }
        public string ExtensionID { get; set; }
        public string RemoteAddress { get; set; }
        public int RemotePort { get; set; }
    }
}

namespace Ozeki.VoIP.PBX.Extensions.SIP
{
    public interface ISIPCallOwnerSetter
    {
        void SetOwner(ISIPExtension owner);
    }

    /// <summary>Base for application classes that stand in front of a SIP extension (e.g. a SIP trunk line).</summary>
    public class SIPExtensionWrapper : ISIPExtension
    {
        public SIPExtensionWrapper(ISIPExtension extension) { SIPExtension = extension; }
        protected ISIPExtension SIPExtension { get; private set; }
        internal ISIPExtension Inner { get { return SIPExtension; } }
        public virtual string ExtensionID { get { return SIPExtension.ExtensionID; } }
        public virtual string Type { get { return SIPExtension.Type; } }
        public string AuthName { get { return SIPExtension.AuthName; } }
        public SIPInstanceInfo InstanceInfo { get { return SIPExtension.InstanceInfo; } }
        public SIPExtensionBaseConfig BaseConfig { get { return SIPExtension.BaseConfig; } }
        public virtual AuthenticationResult CheckPassword(string authName, string password, RequestAuthenticationInfo info) { return SIPExtension.CheckPassword(authName, password, info); }
        public virtual void OnMessageReceived(Message message) { SIPExtension.OnMessageReceived(message); }
    }

    /// <summary>Base for application classes that stand in front of a SIP client (provider) extension.</summary>
    public class SIPClientWrapper : SIPExtensionWrapper, ISIPClientExtension
    {
        public SIPClientWrapper(ISIPClientExtension client) : base(client)
        {
            SIPClient = client;
            // The wrapper re-raises the line's registration changes as their sender.
            client.RegistrationStateChanged += (s, e) => { var h = RegistrationStateChanged; if (h != null) h(this, e); };
        }
        public ISIPClientExtension SIPClient { get; private set; }
        public event EventHandler<RegistrationStateChangedArgs> RegistrationStateChanged;
        public SIPAccount SIPAccount { get { return SIPClient.SIPAccount; } }
        public PhoneLineConfiguration Config { get { return SIPClient.Config; } }
        public RegState RegState { get { return SIPClient.RegState; } }
        public RegistrationInfo RegistrationInfo { get { return SIPClient.RegistrationInfo; } }
        /// <summary>Called when a call goes out over this line; caller is the calling side.</summary>
        protected internal virtual void OnCalled(ISessionCall call, ISessionCall caller) { }
        public virtual void Close() { }
    }
}
