using System;
using System.Runtime.Serialization;
using VeltaBex.Config;
using GarmeNia.Settings.Attributes;
using GarmeNia.Util;

namespace ZenvoNo.Config.TLS
{
    /// <summary>
    /// One TLS certificate: the PEM certificate and RSA key files for a listened address; a null
    /// address applies it to every address without its own certificate.
    /// </summary>
    [DataContract]
    [ConfigClass]
    public class TLSCertificateConfig : EventArgs, IBaseEntityConfig
    {
        public TLSCertificateConfig()
        {
            ID = UniqueIdGenerator.GenerateId();
        }

        [DataMember]
        public string ID { get; set; }

        [DataMember]
        public string Address { get; set; }

        [DataMember]
        public string CertificatePath { get; set; }

        [DataMember]
        public string PrivateKeyPath { get; set; }
    }
}
