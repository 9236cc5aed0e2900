/*
 * Holds the PBX's general preferences as a serializable data contract, with validation attributes
 * that bound ports to 1–65535 and constrain the NAT address fields. The constructor seeds
 * defaults: an empty listen-address list and empty codec maps, Error log level, SIP logging off,
 * SIP ports 5060 and 5061, and SMPP port 9500. Properties the constructor leaves alone start at
 * their type defaults. MinRTPPort, MaxRTPPort and HttpServerPort therefore start at 0 and must be
 * set to a value in range before validation passes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using GarmeNia.Settings.Attributes;
using GarmeNia.Util.Log;

namespace ZenvoNo.GUI.General
{
    [Serializable]
	[DataContract]
    [ConfigClassAttribute]
	class PreferencesConfig
	{
		public PreferencesConfig()
		{
		    ListenedAddress = new List<string>();
		    LogLevel = LogLevel.Error;
		    AudioCodecs=new Dictionary<int, string>();
		    VideoCodecs=new Dictionary<int, string>();
		    SmppServerPort = 9500;
		    ListenedPort = 5060;
		    SecureListenedPort = 5061;
            SIPLogEnabled = false;
		}

	    [DataMember]
		[Required]
		public List<string> ListenedAddress { get; set; }
        [DataMember]
        public bool TransportTypeTLS { get; set; }
        [DataMember]
        public bool TransportTypeTCP { get; set; }
        [DataMember]
        public bool TransportTypeUDP { get; set; }
        [DataMember]
        public int SecureListenedPort { get; set; }
        [DataMember]
        [Required]
        [Range(1, 65535)]
	    public int ListenedPort { get; set; }
        [Range(1, 65535)]
        [DataMember]
        [Required]
	    public int MinRTPPort { get; set; }
        [Required]
        [DataMember]
        [Range(1, 65535)]
	    public int MaxRTPPort { get; set; }
        [Range(1, 65535)]
        [Required]
        [DataMember]
	    public int SmppServerPort { get; set; }
        /// <summary>
        /// With EmitDefaultValue false, NONE, the enum's zero value, is left out of serialized
        /// output and reads back as NONE when the member is absent.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public NATTraversalMethodType NATTraversalMethod { get; set; }
        [DataMember]
        public bool NATTraversalEnable { get; set; }
        /// <summary>
        /// Accepts dotted IPv4 only, with each octet 0–255: "256" fails every octet branch, while a
        /// leading zero such as "010" is allowed.
        /// </summary>
        [RegularExpression(@"^([01]?\d\d?|2[0-4]\d|25[0-5])\.([01]?\d\d?|2[0-4]\d|25[0-5])\.([01]?\d\d?|2[0-4]\d|25[0-5])\.([01]?\d\d?|2[0-4]\d|25[0-5])$")]
        [DataMember]
        public string NATPublicIP { get; set; }
        /// <summary>
        /// Expects a lowercase host ending in a 2–5 letter label, optionally followed by a port of
        /// up to five digits and a path; "stun.example.org:3478" matches, but uppercase letters do
        /// not.
        /// </summary>
        [RegularExpression(@"^[a-z0-9]+([\-\.]{1}[a-z0-9]+)*\.[a-z]{2,5}(:[0-9]{1,5})?(\/.*)?$")]
        [DataMember]
        public string NATStunServerAddress { get; set; }
        [DataMember]
        public int ExtensionNameLength { get; set; }
        [DataMember]
        public bool CustomLengthExtension { get; set; }
        [DataMember]
        public bool LearningMode { get; set; }
        [Required]
        [DataMember]
        public Dictionary<int, string> AudioCodecs { get; set; }
        [DataMember]
        public Dictionary<int, string> VideoCodecs { get; set; }
        [DataMember]
        public bool VideoSupport { get; set; }
        [DataMember]
        public bool RelayedCalls { get; set; }
        [DataMember]
        public LogLevel LogLevel { get; set; }
        [DataMember]
        public bool SIPLogEnabled { get; set; }
        [DataMember]
        public bool EnableMusicOnHold { get; set; }
        [DataMember]
        public string OnHoldFileName { get; set; }
        [Range(1, 65535)]
        [DataMember]
        [Required]
        public int HttpServerPort { get; set; }
        [DataMember]
        public bool HttpsEnabled { get; set; }
        [Range(1, 65535)]
        [DataMember]
        public int HttpsServerPort { get; set; }
        [DataMember]
        public bool NetworkCapture { get; set; }
        [DataMember]
        public bool TelephoneDetection { get; set; }
        [DataMember]
        public string TtsLanguage { get; set; }
        [DataMember]
        public bool IISUsed { get; set; }

        [DataContract]
        public enum NATTraversalMethodType
        {
            /// <summary>
            /// The EnumMember values make each member serialize as its digit string, from "0" for
            /// NONE through "3" for MANUAL.
            /// </summary>
            [EnumMember(Value = "0")]
            NONE,
            [EnumMember(Value = "1")]
            STUN,
            [EnumMember(Value = "2")]
            DISCOVER,
            [EnumMember(Value = "3")]
            MANUAL
        }
	}
}
