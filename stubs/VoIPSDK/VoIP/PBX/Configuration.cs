// Stand-in for the maker's SIP/media engine (VoIPSDK): configurator and SIP backup types
// (Ozeki.VoIP.PBX.Configuration, Ozeki.VoIP.PBX.SIPBackup). Written from how this project's code uses them.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;
using Ozeki.Media.Codec;
using Ozeki.Media.Video;
using Ozeki.Network;

namespace Ozeki.VoIP.PBX.Configuration
{
    public class CertificateInfo
    {
        public CertificateInfo(string address, X509Certificate2 certificate) { Address = address; Certificate = certificate; }
        public string Address { get; private set; }
        public X509Certificate2 Certificate { get; private set; }
    }

    public interface IConfigurator : INotifyPropertyChanged
    {
        int Authentication_NonceExpirationTime { get; set; }
        string Authentication_Realm { get; set; }
        string Authentication_UnauthWarningMessage { get; set; }
        CodecInfo GetCodecInfo(int payLoad);
        CodecInfo GetCodecInfo(string codecName);
        IEnumerable<CodecInfo> Codecs { get; }
        void DisableCodec(int payload);
        void EnableCodec(int payload);
        IEnumerable<Endpoint> ListenedEndpoints { get; }
        NatConfiguration NatConfiguration { get; set; }
        int NatQueryInterval { get; set; }
        int Registration_DefaultExpireTime { get; set; }
        string SDP_SessionName { get; set; }
        string Server_UserAgentName { get; set; }
        int SessionTimerInterval { get; set; }
        VideoQuality VideoEncoderQuality { get; set; }
        SRTPMode SRTPMode { get; set; }
        List<CertificateInfo> Certificates { get; set; }
    }
}

namespace Ozeki.VoIP.PBX.SIPBackup
{
    public class EndpointBackupInfo
    {
        public string Address { get; set; }
        public int Port { get; set; }
    }

    public class TransportBackupInfo
    {
        public EndpointBackupInfo LocalEndPoint { get; set; }
        public EndpointBackupInfo RemoteEndPoint { get; set; }
        public TransportType Protocol { get; set; }
    }

    public class SIPExtensionBackupInfo
    {
        public string ExtensionID { get; set; }
        public Ozeki.VoIP.SIP.SIPAddress Identity { get; set; }
        public Ozeki.VoIP.SIP.SIPAddress Contact { get; set; }
        public string AuthName { get; set; }
        public int Expires { get; set; }
        public DateTime? LastRegisterDate { get; set; }
        public TransportBackupInfo Transport { get; set; }
        public string Type { get; set; }
        public string UserAgent { get; set; }
    }

    public class SIPBackupInfo
    {
        public SIPBackupInfo() { Extensions = new List<SIPExtensionBackupInfo>(); }
        public List<SIPExtensionBackupInfo> Extensions { get; set; }
    }
}
