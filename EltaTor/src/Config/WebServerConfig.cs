using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using GarmeNia.Settings;
using GarmeNia.Settings.Attributes;

namespace EltaTor.Config
{
    /// <summary>
    /// Stores the web server settings, one WebServerConfig per section ("PBX", "Webphone").
    /// </summary>
    public interface IWebServerConfigStore : IBaseCollectionConfigStore<WebServerConfig>
    {
    }

    /// <summary>
    /// The ports a web server section listens on.
    /// </summary>
    [ConfigClass]
    [DataContract]
    public class WebServerConfig : EventArgs
    {
        [DataMember]
        public string ConfigSection { get; set; }

        [DataMember]
        public List<BindingInfo> BindingInfos { get; set; }

        public WebServerConfig() : this(null, new List<BindingInfo>())
        {
        }

        public WebServerConfig(string configSection, List<BindingInfo> bindingInfos)
        {
            ConfigSection = configSection;
            BindingInfos = bindingInfos;
        }
    }

    [ConfigClass]
    [DataContract]
    public class BindingInfo
    {
        [DataMember]
        public int ListenedPort { get; set; }

        [DataMember]
        public bool IsSecured { get; set; }

        public BindingInfo()
        {
        }

        public BindingInfo(int listenedPort, bool isSecured)
        {
            ListenedPort = listenedPort;
            IsSecured = isSecured;
        }
    }
}
