// Stand-in for the maker's SIP/media engine (VoIPSDK): the smaller in-memory PBX services that PBXBase.GetService
// hands out: call factory, configurator, extension factory, registrar (bindings), notifier service and SIP
// registration backup.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using Ozeki.Media.Codec;
using Ozeki.Media.Video;
using Ozeki.Network;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Configuration;
using Ozeki.VoIP.PBX.Extensions;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.PBX.SIPBackup;
using Ozeki.VoIP.SIP;

namespace Ozeki.VoIP.Engine
{
    internal class CallFactory : IPBXCallFactory
    {
        readonly CallManager manager;
        public CallFactory(CallManager manager) { this.manager = manager; }

        public IPBXCall CreateServerCall(IExtensionBase extension, string dialedNumber)
        {
            return CreateServerCall(extension, new DialParameters(new DialInfo(dialedNumber, extension == null ? null : extension.ExtensionID)));
        }

        public IPBXCall CreateServerCall(IExtensionBase extension, DialParameters dialParams)
        {
            if (extension == null || dialParams == null || dialParams.DialInfo == null) return null;
            return manager.CreateCall(extension, dialParams);
        }
    }

    internal class Configurator : IConfigurator
    {
        readonly List<CodecInfo> codecs = new List<CodecInfo>
        {
            new CodecInfo(0, "PCMU", CodecMediaType.Audio), new CodecInfo(3, "GSM", CodecMediaType.Audio),
            new CodecInfo(8, "PCMA", CodecMediaType.Audio), new CodecInfo(9, "G722", CodecMediaType.Audio),
            new CodecInfo(18, "G729", CodecMediaType.Audio), new CodecInfo(97, "iLBC", CodecMediaType.Audio),
            new CodecInfo(101, "telephone-event", CodecMediaType.Audio),
            new CodecInfo(34, "H263", CodecMediaType.Video), new CodecInfo(99, "H264", CodecMediaType.Video),
        };
        readonly List<Endpoint> endpoints = new List<Endpoint>();
        int nonce = 30, natInterval = 1200, expire = 60, sessionTimer = 30;
        string realm = "Realm", warning = "Warn", sdpName = "SDP_SessionName", userAgent = "";
        NatConfiguration nat = new NatConfiguration();
        VideoQuality quality = VideoQuality.High;
        SRTPMode srtp = SRTPMode.Auto;
        List<CertificateInfo> certificates = new List<CertificateInfo>();

        public event PropertyChangedEventHandler PropertyChanged;

        void Set<T>(ref T field, T value, string name)
        {
            field = value;
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }

        public int Authentication_NonceExpirationTime { get { return nonce; } set { Set(ref nonce, value, "Authentication_NonceExpirationTime"); } }
        public string Authentication_Realm { get { return realm; } set { Set(ref realm, value, "Authentication_Realm"); } }
        public string Authentication_UnauthWarningMessage { get { return warning; } set { Set(ref warning, value, "Authentication_UnauthWarningMessage"); } }
        public CodecInfo GetCodecInfo(int payLoad) { lock (codecs) return codecs.FirstOrDefault(c => c.PayloadType == payLoad); }
        public CodecInfo GetCodecInfo(string codecName) { lock (codecs) return codecs.FirstOrDefault(c => c.CodecName == codecName); }
        /// <summary>The codecs the engine knows; Enabled tells which it offers.</summary>
        public IEnumerable<CodecInfo> Codecs { get { lock (codecs) return codecs.ToList(); } }
        public void DisableCodec(int payload) { SetCodec(payload, false); }
        public void EnableCodec(int payload) { SetCodec(payload, true); }

        void SetCodec(int payload, bool enabled)
        {
            var codec = GetCodecInfo(payload);
            if (codec == null || codec.Enabled == enabled) return;
            codec.Enabled = enabled;
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs("Codecs"));
        }

        public IEnumerable<Endpoint> ListenedEndpoints { get { lock (endpoints) return endpoints.ToList(); } }

        internal void AddListenedEndpoint(Endpoint endpoint)
        {
            lock (endpoints)
            {
                endpoints.RemoveAll(e => e.Address == endpoint.Address && e.Port == endpoint.Port && e.Transport == endpoint.Transport);
                endpoints.Add(endpoint);
            }
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs("ListenedEndpoints"));
        }

        public NatConfiguration NatConfiguration { get { return nat; } set { Set(ref nat, value, "NatConfiguration"); } }
        public int NatQueryInterval { get { return natInterval; } set { Set(ref natInterval, value, "NatQueryInterval"); } }
        public int Registration_DefaultExpireTime { get { return expire; } set { Set(ref expire, value, "Registration_DefaultExpireTime"); } }
        public string SDP_SessionName { get { return sdpName; } set { Set(ref sdpName, value, "SDP_SessionName"); } }
        public string Server_UserAgentName { get { return userAgent; } set { Set(ref userAgent, value, "Server_UserAgentName"); } }
        public int SessionTimerInterval { get { return sessionTimer; } set { Set(ref sessionTimer, value, "SessionTimerInterval"); } }
        public VideoQuality VideoEncoderQuality { get { return quality; } set { Set(ref quality, value, "VideoEncoderQuality"); } }
        public SRTPMode SRTPMode { get { return srtp; } set { Set(ref srtp, value, "SRTPMode"); } }
        public List<CertificateInfo> Certificates { get { return certificates; } set { Set(ref certificates, value, "Certificates"); } }
    }

    /// <summary>The registrar: which SIP extensions are registered under which identity.</summary>
    internal class Registrar : IBindingsContainer
    {
        readonly List<SIPExtension> bindings = new List<SIPExtension>();

        static string User(SIPAddress identity) { return identity == null ? null : identity.UserName; }

        public int GetBindingsCount(SIPAddress identity) { return GetRegistrations(identity).Count(); }

        public IEnumerable<ISIPExtension> GetRegistrations(SIPAddress identity)
        {
            lock (bindings) return bindings.Where(b => User(b.InstanceInfo.Identity) == User(identity)).Cast<ISIPExtension>().ToList();
        }

        internal IEnumerable<SIPExtension> All { get { lock (bindings) return bindings.ToList(); } }

        internal void Add(SIPExtension extension, int expires)
        {
            extension.InstanceInfo.RegInfo.IsRegistered = true;
            extension.InstanceInfo.RegInfo.Expires = expires;
            extension.LastRegisterDate = DateTime.Now;
            lock (bindings) if (!bindings.Contains(extension)) bindings.Add(extension);
        }

        internal bool Remove(SIPExtension extension)
        {
            extension.InstanceInfo.RegInfo.IsRegistered = false;
            lock (bindings) return bindings.Remove(extension);
        }

        internal void Clear() { lock (bindings) bindings.Clear(); }
    }

    internal class ExtensionFactory : IExtensionFactory
    {
        readonly Registrar registrar;
        readonly List<ISIPExtension> trunks = new List<ISIPExtension>();
        readonly List<ISIPClientExtension> clients = new List<ISIPClientExtension>();

        public ExtensionFactory(Registrar registrar) { this.registrar = registrar; }

        /// <summary>Raised for a SIP client account that joins (the SIP layer registers it at its server) and one that leaves.</summary>
        internal event EventHandler<VoIPEventArgs<ISIPClientExtension>> ClientAdded, ClientRemoved;

        public ISIPExtension CreateSIPTrunk(SIPExtensionConfiguration config)
        {
            var trunk = new SIPExtension(config.ExtensionID, null, "SIPTrunk") { IsTrunk = true };
            IPAddress address;
            if (config.RemoteAddress != null && IPAddress.TryParse(config.RemoteAddress, out address))
                trunk.InstanceInfo.Transport.RemoteEndPoint = new IPEndPoint(address, config.RemotePort);
            trunk.InstanceInfo.Contact = new SIPAddress(null, config.ExtensionID, config.RemoteAddress + (config.RemotePort > 0 ? ":" + config.RemotePort : ""));
            trunk.InstanceInfo.Identity = trunk.InstanceInfo.Contact;
            return trunk;
        }

        public bool RegisterSIPTrunk(ISIPExtension extension) { return Add(trunks, extension); }
        public bool UnregisterSIPTrunk(ISIPExtension extension) { lock (trunks) return trunks.Remove(extension); }

        public ISIPClientExtension CreateSIPClientExtension(string extensionID, PhoneLineConfiguration config)
        {
            return config == null || config.SIPAccount == null ? null : new SIPClientExtension(extensionID, config);
        }

        /// <summary>The SIP layer registers the account at its server (one that needs no registration is ready at once).</summary>
        public bool RegisterSIPClientExtension(ISIPClientExtension client)
        {
            if (!Add(clients, client)) return false;
            var handler = ClientAdded;
            if (handler != null && Unwrap(client) != null) handler(this, new VoIPEventArgs<ISIPClientExtension>(client));
            return true;
        }

        public bool UnregisterSIPClientExtension(ISIPClientExtension client)
        {
            bool removed;
            lock (clients) removed = clients.Remove(client);
            var inner = Unwrap(client);
            var handler = ClientRemoved;
            if (removed && inner != null && handler != null) handler(this, new VoIPEventArgs<ISIPClientExtension>(client));
            if (removed && inner != null && inner.RegState != RegState.NotRegistered) inner.SetRegState(RegState.NotRegistered);
            return removed;
        }

        public int GetRegistrationCount(SIPAddress identity) { return registrar.GetBindingsCount(identity); }
        public IEnumerable<ISIPExtension> GetRegistrations(SIPAddress identity) { return registrar.GetRegistrations(identity); }

        static bool Add<T>(List<T> list, T item)
        {
            if (item == null) return false;
            lock (list) { if (list.Contains(item)) return false; list.Add(item); return true; }
        }

        internal static SIPClientExtension Unwrap(ISIPClientExtension client)
        {
            var wrapper = client as PBX.Extensions.SIP.SIPClientWrapper;
            return (wrapper != null ? wrapper.SIPClient : client) as SIPClientExtension;
        }
    }

    internal class NotifierService : INotifierService
    {
        readonly List<INotifier> notifiers = new List<INotifier>();
        readonly Action<string, string, string, string> send;
        public NotifierService(Action<string, string, string, string> send) { this.send = send; }
        public void RegisterNotifier(INotifier notifier) { lock (notifiers) if (!notifiers.Contains(notifier)) notifiers.Add(notifier); }
        public void SendNotification(string account, string eventPackage, string contentType, string content) { send(account, eventPackage, contentType, content); }
        internal IEnumerable<INotifier> Notifiers { get { lock (notifiers) return notifiers.ToList(); } }
    }

    /// <summary>Saves the registrations and brings them back (the PBX is told as if they had just registered).</summary>
    internal class BackupService : ISIPBackupService
    {
        readonly Registrar registrar;
        readonly Func<SIPExtension, SIPAddress, int, RegisterResult> register;

        public BackupService(Registrar registrar, Func<SIPExtension, SIPAddress, int, RegisterResult> register)
        {
            this.registrar = registrar; this.register = register;
        }

        static EndpointBackupInfo ToInfo(IPEndPoint ep) { return ep == null ? null : new EndpointBackupInfo { Address = ep.Address.ToString(), Port = ep.Port }; }

        static IPEndPoint FromInfo(EndpointBackupInfo info)
        {
            IPAddress address;
            return info != null && info.Address != null && IPAddress.TryParse(info.Address, out address) ? new IPEndPoint(address, info.Port) : null;
        }

        public SIPBackupInfo Backup()
        {
            var backup = new SIPBackupInfo();
            foreach (var e in registrar.All)
            {
                var t = e.InstanceInfo.Transport;
                backup.Extensions.Add(new SIPExtensionBackupInfo
                {
                    ExtensionID = e.ExtensionID, Identity = e.InstanceInfo.Identity, Contact = e.InstanceInfo.Contact, AuthName = e.AuthName,
                    Expires = e.InstanceInfo.RegInfo.Expires, LastRegisterDate = e.LastRegisterDate, Type = e.Type, UserAgent = e.InstanceInfo.UserAgent,
                    Transport = new TransportBackupInfo { LocalEndPoint = ToInfo(t.LocalEndPoint), RemoteEndPoint = ToInfo(t.RemoteEndPoint), Protocol = t.Protocol }
                });
            }
            return backup;
        }

        /// <summary>Registrations whose time has not run out yet come back.</summary>
        public void Restore(SIPBackupInfo info)
        {
            if (info == null || info.Extensions == null) return;
            foreach (var b in info.Extensions)
            {
                int left = b.Expires - (b.LastRegisterDate.HasValue ? (int)(DateTime.Now - b.LastRegisterDate.Value).TotalSeconds : 0);
                if (left <= 0 || string.IsNullOrEmpty(b.ExtensionID)) continue;
                var e = new SIPExtension(b.ExtensionID, b.AuthName, b.Type ?? "SIP");
                e.InstanceInfo.Identity = b.Identity;
                e.InstanceInfo.Contact = b.Contact;
                e.InstanceInfo.UserAgent = b.UserAgent;
                if (b.Transport != null)
                {
                    e.InstanceInfo.Transport.LocalEndPoint = FromInfo(b.Transport.LocalEndPoint);
                    e.InstanceInfo.Transport.RemoteEndPoint = FromInfo(b.Transport.RemoteEndPoint);
                    e.InstanceInfo.Transport.Protocol = b.Transport.Protocol;
                }
                register(e, b.Identity, left);
            }
        }
    }
}
