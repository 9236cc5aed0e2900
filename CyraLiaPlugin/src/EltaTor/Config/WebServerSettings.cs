//This file contains an EltaTor class WebServerSettings.

using System.Collections.Generic;
using System.Xml.Serialization;
namespace EltaTor.Config
{
    /// <summary>
    /// Class that configurates the web server settings.
    /// </summary>
    public class WebServerSettings
    {
        /// <summary>
        /// Last version of the configuration structure.
        /// </summary>
        [XmlIgnore]
        public const string CurrentConfigVersion = "1_0_0";

        /// <summary>
        /// Version of the configuration structure.
        /// </summary>
        [XmlAttribute("configVersion")]
        public string ConfigVersion;

        /// <summary>
        /// List of web server configurations.
        /// </summary>
        public HashSet<WebServerConfig> WebServerConfigs;

        /// <summary>
        /// Initializes a new an instance of the WebServerSettings class.
        /// </summary>
        public WebServerSettings()
        {
            // Starts empty so code reading a fresh or config-less instance can enumerate it
            // without a null check; as a set, entries equal under WebServerConfig's equality are
            // kept once.
            WebServerConfigs = new HashSet<WebServerConfig>();
        }
    }
}
