using System.Collections.Generic;
using System.Xml.Serialization;
using PridaRa.Config;

namespace BrireRex.Config
{
	/// <summary>
    /// Saves a driver settings associated with SMS connection.
	/// </summary>
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class SmsSettings
    {
       
        /// <summary>
        /// Hold the current configuration version
        /// If the configuaration instance version is lesser than
        /// this value that means that it need upgrade
        /// </summary>
        [XmlIgnore]
        public const string CurrentConfigVersion = "1_0_0";

        
        /// <summary>
        /// Driver connection configurations
        /// </summary>
        [XmlArray("driverconnections")]
        [XmlArrayItem("DriverGsmModem", typeof(ConfigGSMModemDriver))]
        [XmlArrayItem("DriverSmpp", typeof(ConfigSmppDriver))]
        public HashSet<ConfigDriverBase> DriverConfigs = new HashSet<ConfigDriverBase>();
       
        /// <summary>
        /// Defines the curent configs version
        /// </summary>
        [XmlAttribute("configVersion")]
        public string ConfigVersion = CurrentConfigVersion;

        
    }


}
