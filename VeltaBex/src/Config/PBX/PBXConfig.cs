namespace VeltaBex.Config.PBX
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.Serialization;
    using Ozeki.Network;
    using GarmeNia.Settings;
    using VeltaBex.Config.TimeProfiles;
    using GarmeNia.Settings.Attributes;
    using GarmeNia.Util;

    /// <summary>
    /// The constructor fills in the defaults for a new configuration.
    /// </summary>
    [ConfigClass(AllField = true, Name = "Configuration")]
    [DataContract]
    public class PBXConfig : Configuration
    {
        public PBXConfig()
        {
            ListenedPorts = new List<TransportInfoConfig>();
            // These are the default RTP port bounds. SIPNetworkEquals compares both of them.
            MinRTPPort = 5000;
            MaxRTPPort = 10000;
            LearningMode = false;
            DisableExtensionStatusCheck = false;
            // Together these default to four-digit extension numbers starting at 1000.
            ExtensionNameLength = 4;
            ExtensionNameFirstValue = 1000;
            CustomLengthExtension = false;
            SmppServerPort = 9500;

            OfficeHours = new List<OfficeDay>();
            Holidays = new List<Holiday>();
            Codecs = new List<int> { 0, 8, 3, 101, 9, 34, 102, 99 };
            VideoSupport = true;
            RelayedCalls = true;
            NAT_StunServerAddress = "stun.ekiga.net";
            NAT_TraversalMethod = 1;
            NAT_TraversalEnable = true;

            EnableMusicOnHold = true;
            // The default hold music is hold.wav in the sounds directory.
            OnHoldFileName = Path.Combine(PBXResourceLocator.GetSoundsDirectory(), "hold.wav");

            
            NetworkCapturing = false;

            IISUsed = false;

            // Default office hours are Monday to Friday, 8:00 to 16:00. Weekend days get no entry.
            OfficeHours = new List<OfficeDay>
            {
                    new OfficeDay(DayOfWeek.Monday, new System.DateTime(2012, 1, 1, 8, 0, 0),
                                  new System.DateTime(2012, 1, 1, 16, 0, 0)),
                    new OfficeDay(DayOfWeek.Tuesday, new System.DateTime(2012, 1, 1, 8, 0, 0),
                                  new System.DateTime(2012, 1, 1, 16, 0, 0)),
                    new OfficeDay(DayOfWeek.Wednesday, new System.DateTime(2012, 1, 1, 8, 0, 0),
                                  new System.DateTime(2012, 1, 1, 16, 0, 0)),
                    new OfficeDay(DayOfWeek.Thursday, new System.DateTime(2012, 1, 1, 8, 0, 0),
                                  new System.DateTime(2012, 1, 1, 16, 0, 0)),
                    new OfficeDay(DayOfWeek.Friday, new System.DateTime(2012, 1, 1, 8, 0, 0),
                                  new System.DateTime(2012, 1, 1, 16, 0, 0)),
                    };
            // Adds one enabled UDP listener on port 5060 for every address NetworkHelper returns,
            // so the default listener set depends on the host.
            foreach (var ip in NetworkHelper.GetAddresses())
            {
                ListenedPorts.Add(new TransportInfoConfig(ip, TransportType.Udp, 5060, true));
            }
        }
        /// <summary>
        /// Listening ports.
        /// </summary>
        [DataMember]
        public List<TransportInfoConfig> ListenedPorts { get; set; }

        /// <summary>
        /// Minimum value of RTP port.
        /// </summary>
        [DataMember]
        public int MinRTPPort { get; set; }

        /// <summary>
        /// Maximum value of RTP port.
        /// </summary>
        [DataMember]
        public int MaxRTPPort { get; set; }

        /// <summary>
        /// If enabled every media stream passes through the PBX. When disabled calls will be direct.
        /// </summary>
        [DataMember]
        public bool RelayedCalls { get; set; }
        /// <summary>
        /// Video support.
        /// </summary>
        [DataMember]
        public bool VideoSupport { get; set; }

        /// <summary>
        /// Supported codecs.
        /// </summary>
        [DataMember]
        public List<int> Codecs { get; set; }

        [DataMember]
        public bool NAT_TraversalEnable { get; set; }

        [DataMember]
        public int NAT_TraversalMethod { get; set; }

        /// <summary>
        /// This has no default and stays null until it is set.
        /// </summary>
        [DataMember]
        public string NAT_PublicIP { get; set; }

        [DataMember]
        public string NAT_StunServerAddress { get; set; }

        /// <summary>
        /// Settings to automatically configure the PBX.
        /// </summary>
        [DataMember]
        public bool LearningMode { get; set; }

        /// <summary>
        /// Fixed lengths of extension number.
        /// </summary>
        [DataMember]
        public int ExtensionNameLength { get; set; }

        /// <summary>
        /// First numeric value for extension number.
        /// </summary>
        [DataMember]
        public int ExtensionNameFirstValue { get; set; }

        [DataMember]
        public bool CustomLengthExtension { get; set; }

        /// <summary>
        /// Whether to play music on hold.
        /// </summary>
        [DataMember]
        public bool EnableMusicOnHold { get; set; }

        /// <summary>
        /// Music on hold file.
        /// </summary>
        [DataMember]
        public string OnHoldFileName { get; set; }
        /// <summary>
        /// SMTP Server's address
        /// </summary>
        [DataMember]
        public string SMTP_Address { get; set; }

        /// <summary>
        /// SMTP Server's port
        /// </summary>
        [DataMember]
        public string SMTP_Port { get; set; }

        /// <summary>
        /// SMTP Server's username for authentication
        /// </summary>
        [DataMember]
        public string SMTP_Username { get; set; }

        /// <summary>
        /// SMTP Server's password for authentication
        /// </summary>
        [DataMember]
        public string SMTP_Password { get; set; }

        /// <summary>
        /// Whether to use authentication during email sending
        /// </summary>
        [DataMember]
        public bool SMTP_Authentication { get; set; }

        /// <summary>
        /// Marked obsolete in favour of time profiles, but still a data member and still given
        /// defaults in the constructor.
        /// </summary>
        [DataMember, Obsolete("Time profile felvaltja")]
        public List<OfficeDay> OfficeHours;

        [Obsolete("Time profile felvaltja"), DataMember]
        public List<Holiday> Holidays;

        [DataMember]
        public bool NetworkCapturing { get; set; }
        
        /// <summary>
        /// Play a beep sound whenever a telephone number was entered (DTMF).
        /// </summary>
        [DataMember]
        public bool TelephoneDetection { get; set; }

        /// <summary>
        /// Smpp server port
        /// </summary>
        [DataMember]
        public int SmppServerPort { get; set; }

        /// <summary>
        /// Whether to disable checking if the extensions are registered or not.
        /// </summary>
        [DataMember]
        public bool DisableExtensionStatusCheck { get; set; }

        [DataMember]
        public string TtsLanguage { get; set; }

        /// <summary>
        /// If it is set to false then use WSS transports, otherwise use IIS WSS transport for API usage.
        /// </summary>
        [DataMember]
        public bool IISUsed { get; set; }

        /// <summary>
        /// True when both RTP bounds and the listener sets match; all other settings are ignored.
        /// other must not be null.
        /// </summary>
        public bool SIPNetworkEquals(PBXConfig other)
        {
            if (other.MinRTPPort != MinRTPPort)
                return false;

            if (other.MaxRTPPort != MaxRTPPort)
                return false;

            // List order is ignored. Each listener is compared with TransportInfoConfig.Equals,
            // which includes Enabled.
            foreach (TransportInfoConfig tinfo in ListenedPorts)
            {
                if (!other.ListenedPorts.Contains(tinfo))
                    return false;
            }
            // Duplicates are not counted per item, e.g. [A, A, B] and [A, B, B] pass both this
            // check and the loop above.
            if (ListenedPorts.Count != other.ListenedPorts.Count)
                return false;
            return true;
        }
    }
}
