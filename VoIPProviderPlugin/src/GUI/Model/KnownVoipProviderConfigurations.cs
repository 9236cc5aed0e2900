/*
 * Loads the known VoIP provider templates from an XML resource embedded in the assembly and caches
 * them in the static Configs field, which is filled once when the type is first used. Each
 * template carries a provider name, domain, proxy, ports, a registration flag and the two SIP
 * mapping sets that the GUI offers as presets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using VeltaBex.Config;
using VeltaBex.Config.SIP;
using GarmeNia.Encryption;

namespace VoIPProviderPlugin.GUI.Model
{
    [Serializable]
    public class KnownVoipProviderConfigurations
    {
        [XmlArray("ProviderConfigurations")]
        [XmlArrayItem("Configuration")]
        public List<KnownProviderConfiguration> ProviderConfigurations { get; set; }

        /// <summary>
        /// Private, so outside code obtains instances only through GetConfigurations or the Configs
        /// field.
        /// </summary>
        private KnownVoipProviderConfigurations()
        {
            ProviderConfigurations = new List<KnownProviderConfiguration>();
        }

        /// <summary>
        /// Any exception while opening or deserializing the resource is swallowed, and so is a null
        /// result; in both cases an empty template list is returned, so callers never receive null.
        /// </summary>
        public static KnownVoipProviderConfigurations GetConfigurations()
        {
            try
            {
                var serializer = new XmlSerializer(typeof(KnownVoipProviderConfigurations));
                var assembly = Assembly.GetExecutingAssembly();
                using (Stream stream = assembly.GetManifestResourceStream("VoIPProviderPlugin.ProviderConfigurations." + "KnownProviderConfigurations.xml"))
                {
                    var configs = (KnownVoipProviderConfigurations) serializer.Deserialize(stream);
                    if (configs != null)
                        return configs;
                }
            }
            catch (Exception)
            {
            }

            return new KnownVoipProviderConfigurations();
        }

        /// <summary>
        /// Searches the shared static Configs, not this instance's list, by exact case-sensitive
        /// name; returns null when no template has that name.
        /// </summary>
        public KnownProviderConfiguration Get(string providerName)
        {
            return Configs.ProviderConfigurations.FirstOrDefault(config => config.ProviderName == providerName);
        }

        public static KnownVoipProviderConfigurations Configs = GetConfigurations();
    }

    [Serializable]
    public class KnownProviderConfiguration
    {
        public SIPMappingConfig OutboundParameterMapping { get; set; }
        public SIPMappingConfig InboundParameterMapping { get; set; }
        public string ProviderName { get; set; }
        public string Domain { get; set; }
        public string OutboundProxy { get; set; }
        public int LocalPort { get; set; }
        public int RemotePort { get; set; }
        public bool RegistrationRequired { get; set; }

        /// <summary>
        /// Defaults for fields the XML leaves out are remote port 5060 and registration required,
        /// while LocalPort stays 0 unless set.
        /// </summary>
        public KnownProviderConfiguration()
        {
            OutboundParameterMapping = new SIPMappingConfig();
            InboundParameterMapping = new SIPMappingConfig();
            RemotePort = 5060;
            RegistrationRequired = true;
        }
    }
}
