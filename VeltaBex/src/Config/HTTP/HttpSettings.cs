/*
 * HTTP settings: prefixes, allow and deny address sets, a request timeout, user authentication and
 * three URL settings. The constructor enables them with a timeout of 10 and allows loopback, this
 * machine's address and the three private IPv4 ranges in CIDR form; UserAuth stays false. The
 * lists are sets, so an address added twice is kept once.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using VeltaBex.Config.EncryptionKeys;
using GarmeNia.Settings;
using GarmeNia.Settings.Attributes;
using GarmeNia.Util;

namespace VeltaBex.Config.HTTP {
    [DataContract, ConfigClass(Name="Configuration", AllField=true)]
    public class HttpSettings : EventArgs, IConfig, IBaseConfig {
        [ConfigField(IsAttribute = true, IsRequired = true)]
        public string ConfigVersion { get; set; }

        [DataMember]
        public HashSet<string> Prefixes { get; set; }
        [DataMember]
        public HashSet<string> Allow { get; set; }
        [DataMember]
        public HashSet<string> Deny { get; set; }

        [DataMember]
        public int RequestTimeoutInterval { get; set; }

        [DataMember]
        public bool UserAuth { get; set; }

        [DataMember]
        public bool Enabled { get; set; }

        [DataMember]
        public string RoutingInterceptionUrl { get; set; }
        [DataMember]
        public string SessionChangedUrl { get; set; }
        [DataMember]
        public string ErrorOccuredUrl { get; set; }

        public HttpSettings() {
            Prefixes = new HashSet<string>();
            Allow = new HashSet<string>();
            Deny = new HashSet<string>();
            RequestTimeoutInterval = 10;

            var ip = IPAddressInfo.GetIpAddress();
            Allow.Add("127.0.0.1");
            // Skipped when no address is found, so an empty string never enters the allow list.
            if(!string.IsNullOrEmpty(ip))
                Allow.Add(ip);
            Allow.Add("192.168.0.0/16");
            Allow.Add("172.16.0.0/12");
            Allow.Add("10.0.0.0/8");

            Enabled = true;
        }
    }
}
