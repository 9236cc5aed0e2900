/*
 * Holds one SIP provider connection's settings as a data contract and seeds them with working
 * defaults: port 5060 on both sides, a MaxCalls of -1, STUN-based address discovery, a 3600-second
 * registration expiry and default header-to-property mappings for each call direction. Instances
 * are identified by ID alone, so lists and hashed collections treat two configs with the same ID
 * as one connection whatever their other fields hold. VoIPProviderSettings groups these configs
 * into a collection with one extra numeric setting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using VeltaBex.Config;
using VeltaBex.Config.SIP;
using GarmeNia.Settings;
using GarmeNia.Settings.Attributes;
using GarmeNia.Encryption;

namespace VoIPProviderPlugin.Config
{
    [ConfigClass]
    [DataContract]
    public class VoIPProviderConfig : EventArgs, IBaseExtensionConfig
    {
        /// <summary>
        /// Chooses how the public IP address sent in SIP messages is found; Manual carries an HTML
        /// hint that pairs it with an extra text box bound to ManualIP in the generated form.
        /// </summary>
        [DataContract]
        public enum IPAddressDiscoverMethod
        {
            [EnumMember, Display(Name = "Auto")] STUNDiscoverServer = 0,
            [EnumMember, Display(Name = "Use local IP address")] Local = 1,
            [EnumMember, Display(Name = "Enter static IP address manually"), EltaTor.ConfigGenerator.Attributes.Html(AdditionalTextBoxFor = "ManualIP")] Manual = 2
        }
        public VoIPProviderConfig()
        {
            // Codec lists start empty; on save the GUI controller fills any list that is still
            // empty with the service's default payload types.
            AudioCodecIds = new List<int>();
            VideoCodecIds = new List<int>();
                Enabled = true;
                RegisterWithDomain = true;
                RemotePort = 5060;
                LocalPort = 5060;
                // -1 is the lower bound the Range attribute allows, and the GUI model's
                // description calls it unlimited.
                MaxCalls = -1;
                IPAddress = IPAddressDiscoverMethod.STUNDiscoverServer;
                VideoSupport = true;
                // Registration expiry in seconds, labelled "Register every:" in the GUI model, so
                // 3600 means once an hour.
                ExpirationTime = 3600;
            // Each item pairs a SIP header part with a call property; the third argument, null in
            // every default item, is the slot that the controller's text parser fills from the
            // third field of each posted line.
            OutboundParameterMapping = new SIPMappingConfig();
            OutboundParameterMapping.Mappings.Add(new SIPMappingItem(SIPHeaderPart.From_User, SIPMappingProperty.Username, null));
            OutboundParameterMapping.Mappings.Add(new SIPMappingItem(SIPHeaderPart.From_DisplayName, SIPMappingProperty.CallerDisplayName, null));
                OutboundParameterMapping.Mappings.Add(new SIPMappingItem(SIPHeaderPart.To_DisplayName, SIPMappingProperty.CalledNumber, null));
                OutboundParameterMapping.Mappings.Add(new SIPMappingItem(SIPHeaderPart.To_User, SIPMappingProperty.Username, null));
                OutboundParameterMapping.Mappings.Add(new SIPMappingItem(SIPHeaderPart.From_DisplayName, SIPMappingProperty.CallerDisplayName, null));
                OutboundParameterMapping.Mappings.Add(new SIPMappingItem(SIPHeaderPart.From_User, SIPMappingProperty.Username, null));
                
                // Inbound defaults pair the To header parts with the called side's properties, the
                // From header parts with the caller's, and the User-Agent header with UserAgent.
                InboundParameterMapping = new SIPMappingConfig();
                InboundParameterMapping.Mappings.Add(new SIPMappingItem(SIPHeaderPart.To_DisplayName, SIPMappingProperty.CalledDisplayName, null));
                InboundParameterMapping.Mappings.Add(new SIPMappingItem(SIPHeaderPart.To_User, SIPMappingProperty.CalledNumber, null));
                InboundParameterMapping.Mappings.Add(new SIPMappingItem(SIPHeaderPart.UserAgent, SIPMappingProperty.UserAgent, null));
                InboundParameterMapping.Mappings.Add(new SIPMappingItem(SIPHeaderPart.From_DisplayName, SIPMappingProperty.CallerDisplayName, null));
                InboundParameterMapping.Mappings.Add(new SIPMappingItem(SIPHeaderPart.From_User, SIPMappingProperty.CallerID, null));
        }

        #region Properties

        /// <summary>
        /// This is the identity used by Equals and GetHashCode; the config field is exposed under
        /// the name ConnectionName.
        /// </summary>
        [DataMember, ConfigField(Name = "ConnectionName")]
        public string ID { get; set; }

        [DataMember]
        public bool Enabled { get; set; }

        [DataMember]
        public string ProxyAddr { get; set; }

        [DataMember, Required, Range(-1, int.MaxValue)]
        public int MaxCalls { get; set; }

        /// <summary>
        /// Marked obsolete like the codec lists and the RTP port range, yet the constructor and the
        /// GUI controller still write these values.
        /// </summary>
        [DataMember, Obsolete("Ez mar nincs jelen a GUI-n, ne hasznald")]
        public bool VideoSupport { get; set; }

        [DataMember, Required]
        public string Username { get; set; }

        [DataMember, Obsolete("Ez mar nincs jelen a GUI-n, ne hasznald")]
        public List<int> AudioCodecIds { get; set; }

        [DataMember, Obsolete("Ez mar nincs jelen a GUI-n, ne hasznald")]
        public List<int> VideoCodecIds { get; set; }

        [DataMember, Required, Encrypt]
        public string Password { get; set; }

        [DataMember]
        public string AuthName { get; set; }

        [DataMember]
        public bool RegisterWithDomain { get; set; }

        [DataMember, Required, Range(1, 65535)]
        public int RemotePort { get; set; }

        [DataMember, Required, Range(1, 65535)]
        public int LocalPort { get; set; }

        [DataMember, Required]
        public string Domain { get; set; }

        /// <summary>
        /// Min port for RTP voice data
        /// </summary>
        [DataMember, Range(1, 65535), Obsolete("Ez mar nincs jelen a GUI-n, ne hasznald")]
        public int RTPMinPort { get; set; }

        /// <summary>
        /// Max port for RTP voice data
        /// </summary>
        [DataMember, Range(1, 65535), Obsolete("Ez mar nincs jelen a GUI-n, ne hasznald")]
        public int RTPMaxPort { get; set; }
        
        /// <summary>
        /// Filled through the extra text box that the Manual discovery option declares.
        /// </summary>
        [DataMember]
        public string ManualIP { get; set; }

        [DataMember]
        public IPAddressDiscoverMethod IPAddress { get; set; }

        [DataMember]
        public string STUNServer { get; set; }

        [DataMember]
        public int ExpirationTime { get; set; }
        
        [DataMember]
        public SIPMappingConfig OutboundParameterMapping { get; set; }

        [DataMember]
        public SIPMappingConfig InboundParameterMapping { get; set; }
        
        #endregion

        /// <summary>
        /// Equality depends only on ID: two configs with the same ID but different ports or
        /// credentials compare equal, and null or any other type yields false.
        /// </summary>
        public override bool Equals(object obj)
        {
            var otherConfig = obj as VoIPProviderConfig;
            if (otherConfig == null)
                return false;
            if (ID != otherConfig.ID)
                return false;
            return true;
        }

        /// <summary>
        /// Uses the ID's hash when ID is non-empty, so configs that are equal by ID also hash
        /// alike; a null or empty ID falls back to the base object hash.
        /// </summary>
        public override int GetHashCode()
        {
            if (String.IsNullOrEmpty(ID))
                return base.GetHashCode();
            return ID.GetHashCode();
        }
    }

    /// <summary>
    /// Collection of all provider configs, plus VirtualExtensionNumberStart as its own config field
    /// with a default of 10000.
    /// </summary>
    public class VoIPProviderSettings : CollectionConfigs<VoIPProviderConfig>
    {
        [ConfigField]
        public int VirtualExtensionNumberStart = 10000;
    }
}
