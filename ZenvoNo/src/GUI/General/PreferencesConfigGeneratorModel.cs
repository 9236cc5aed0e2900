/*
 * Holds the values edited on the general preferences form, with attributes that lay out tabs,
 * groups and widgets and declare the validation rules. The controller's GetModelFromConfig fills
 * it from the stored config: it copies the RTP bounds, casts the stored numbers to the display
 * enums, and loads the codec, address and voice lists from the service. On save,
 * GetConfigFromModel reads it back and rebuilds RTPPortRange from RTPPortRangeMin and
 * RTPPortRangeMax before GetAdditionalValidationResults checks it. Offered choices and chosen
 * values sit in paired fields, such as AudioCodecs and CurrentAudioCodecs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using EltaTor.ConfigGenerator.Attributes;
using System.IO;
using System.Reflection;
using System.Linq.Expressions;
using EltaTor.ConfigGenerator;
using VeltaBex.GUI.ConfigGenerator;
using System.Runtime.Serialization;
using GarmeNia.Util;

namespace ZenvoNo.GUI.General
{
    /// <summary>
    /// Form model for the general preferences page. Page and Group attributes start a new tab or
    /// section that runs until the next one.
    /// </summary>
    [HtmlAttribute(Title = "General")]
    internal class PreferencesConfigGeneratorModel : IConfigModel
    {
        // SIP SETTINGS


        [Display(Name = "Use TLS transport type", Description = "Protocol to use for secure SIP communication.")]
        [Page("VoIP settings")]
        [Group("VoIP configuration", "These settings are configuration options and connection features concerning all SIP extensions installed in your system.")]
        public bool TransportTypeTLS { get; set; }

        /// <summary>
        /// The three transport flags also set the address default: when none is set and no address
        /// is stored, GetModelFromConfig marks every local address as selected.
        /// </summary>
        [Display(Name = "Use TCP transport type", Description = "Protocol to use for SIP communication.")]
        [DataMember]
        public bool TransportTypeTCP { get; set; }

        /// <summary>
        /// This field has no Page or Group of its own, so it appears in the VoIP configuration
        /// section opened by TransportTypeTLS.
        /// </summary>
        [Display(Name = "Use UDP transport type", Description = "Protocol to use for SIP communication.")]
        [DataMember]
        public bool TransportTypeUDP { get; set; }

        /// <summary>
        /// Range(1, 65535) keeps the value to nonzero 16-bit port numbers, so 0 or 70000 fails
        /// validation.
        /// </summary>
        [Display(Name = "SIP Service port", Description = "Ozeki PBX will receive connections on this port.")]
        [DataMember]
        [Required]
        [Range(1, 65535)]
        public int ListenedPort { get; set; }

        /// <summary>
        /// Uses the same 1 to 65535 bounds as ListenedPort.
        /// </summary>
        [Display(Name = "Secure SIP Service port", Description = "Ozeki PBX will receive secure connections on this port.")]
        [DataMember]
        [Required]
        [Range(1, 65535)]
        public int SecureListenedPort { get; set; }

        /// <summary>
        /// Shown as a range widget; the values travel in RTPPortRangeMin and RTPPortRangeMax.
        /// </summary>
        [Display(Name = "RTP port range", Description = "RTP Port range that the PBX will use in RTP media communication.")]
        [DataType("Range")]
        public Range RTPPortRange { get; set; }

        /// <summary>
        /// ScaffoldColumn(true) appears on helper fields that hold the current values for the lists
        /// and ranges.
        /// </summary>
        [ScaffoldColumn(true)]
        public int RTPPortRangeMin { get; set; }

        /// <summary>
        /// Copied from config.MaxRTPPort when the form is built and written back to MaxRTPPort on
        /// save. For example, Min 10000 and Max 20000 become the Range that the validator checks.
        /// If Range.Validate fails, both fields get the error and no web port checks run.
        /// </summary>
        [ScaffoldColumn(true)]
        public int RTPPortRangeMax { get; set; }

        /// <summary>
        /// The full list of choices; the user's selection is carried in CurrentListenedAddress.
        /// </summary>
        [DataMember]
        [Display(Name = "Addresses", Description = "IP addresses the PBX will use for accepting VoIP calls.")]
        [DataType("CheckListBox")]
        [Html(Style = "min-width:150px")]
        public List<string> ListenedAddress { get; set; }

        [ScaffoldColumn(true)]
        public List<string> CurrentListenedAddress { get; set; }

        /// <summary>
        /// Opens the Firewall group, which also holds the NAT method, public IP and STUN server
        /// fields below.
        /// </summary>
        [DataMember]
        [Display(Name = "Enable NAT traversal", Description = "When this option is enabled the PBX will use public address for media communication when a SIP client is connected from an external network.")]
        [Group("Firewall", "You can specify these network settings for controlling the availability of your PBX.")]
        public bool NATTraversalEnable { get; set; }

        /// <summary>
        /// EmitDefaultValue=false leaves the default enum value out of serialized data.
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        [Display(Name = "NAT traversal method", Description = "Your public IP address needs to be sent to peers, when you make calls outside your LAN. Please specify how this IP address should be determined.")]
        [DataType("RadioList")]
        public NATTraversalMethodTypeDisplay NATTraversalMethod { get; set; }

        /// <summary>
        /// Accepts only dotted IPv4 with each part from 0 to 255, for example 192.168.0.1.
        /// </summary>
        [ScaffoldColumn(true)]
        [DataMember]
        [RegularExpression(@"^([01]?\d\d?|2[0-4]\d|25[0-5])\.([01]?\d\d?|2[0-4]\d|25[0-5])\.([01]?\d\d?|2[0-4]\d|25[0-5])\.([01]?\d\d?|2[0-4]\d|25[0-5])$")]
        public string NATPublicIP { get; set; }

        /// <summary>
        /// Lowercase host with a 2 to 5 letter top-level part, then an optional port and path.
        /// </summary>
        [ScaffoldColumn(true)]
        [DataMember]
        [RegularExpression(@"^[a-z0-9]+([\-\.]{1}[a-z0-9]+)*\.[a-z]{2,5}(:[0-9]{1,5})?(\/.*)?$")] // Domain name validation pattern
        public string NATStunServerAddress { get; set; }



        // CALL SETTINGS

        [DataMember]
        [DataType("CheckListBox")]
        [Html(Style = "min-width:145px")]
        [Page("Call settings")]
        [Group("Codecs", "Allow the following codecs to be used in voice and 2D and 3D video calls.")]
        public Dictionary<string, string> AudioCodecs { get; set; }

        /// <summary>
        /// Holds codec keys as strings. On save each one is parsed with int.Parse into a config
        /// dictionary key, so "8" becomes key 8 with "8" as its value. If nothing is posted and the
        /// result is empty, the controller fills in four default audio codecs.
        /// </summary>
        [ScaffoldColumn(true)]
        public List<string> CurrentAudioCodecs { get; set; }

        /// <summary>
        /// Keys are the numeric codec keys turned into strings by GetModelFromConfig, and the
        /// values are the names shown beside each box.
        /// </summary>
        [DataMember]
        [DataType("CheckListBox")]
        [Html(Style = "min-width:145px")]
        public Dictionary<string, string> VideoCodecs { get; set; }

        /// <summary>
        /// If the posted selection leaves the config with no video codecs, a single default with
        /// key 99 is added on save.
        /// </summary>
        [ScaffoldColumn(true)]
        public List<string> CurrentVideoCodecs { get; set; }

        /// <summary>
        /// Opens the Call options group on the Call settings page.
        /// </summary>
        [DataMember]
        [Display(Name = "Enable video calls", Description = "Enable the following option if you wish to allow your PBX to forward 2D and 3D video calls.")]
        [Group("Call options", "These features can be useful especially for creating third party call control or manipulating the calls in any other way (for instance, interrupting the phone conversation).")]
        public bool VideoSupport { get; set; }

        /// <summary>
        /// Shown in the Call options group opened by VideoSupport.
        /// </summary>
        [DataMember]
        [Display(Name = "Enable relayed calls", Description = "Enabled relayed calls means Ozeki PBX can relay the media stream between VoIP devices.")]
        public bool RelayedCalls { get; set; }

        /// <summary>
        /// The available voices; the chosen one is stored in TtsLanguage.
        /// </summary>
        [DataMember]
        [DataType("ComboBox")]
        [Display(Name = "Text-to-speech language")]
        [Group("Text-to-speech", "This option globally specifies the language of all text-to-speech based functionalities in Ozeki Phone System XE.")]
        public List<string> TtsLanguages { get; set; }

        /// <summary>
        /// A hidden helper field. If it is null when the form is built, GetModelFromConfig sets it
        /// to the first entry of TtsLanguages, or leaves it null when that list is empty.
        /// </summary>
        [DataMember]
        [ScaffoldColumn(true)]
        public string TtsLanguage { get; set; }


        // EXTENSIONS

        [DataMember]
        [Display(Name = "Enable learning mode")]
        [Group("Extension handling", "With enabled learning mode Ozeki PBX allows VoIP devices to automatically register their user account to the system. The first time they connect, a SIP account will be created automatically for them. This option results in automated SIP account creation.")]
        [Page("Extensions")]
        public bool LearningMode { get; set; }

        /// <summary>
        /// The config stores this as an int, and the controller casts it to and from
        /// ExtensionNumerFormat, so the enum's member values must equal the stored numbers.
        /// </summary>
        [DataMember]
        [DataType("ComboBox")]
        [Group("Extension number plan", "Please specify the length of the telephone numbers of your extensions. In other words, determine how many digits should an extension number be in length. This setting determines the number of extensions you can use in your system.")]
        public ExtensionNumerFormat ExtensionNameLength { get; set; }

        /// <summary>
        /// Appears in the Extension number plan group, under the length choice.
        /// </summary>
        [DataMember]
        [Display(Name = "Allow custom length for extension phone numbers")]
        public bool CustomLengthExtension { get; set; }



        //MOH
        [DataMember]
        [Display(Name = "Enable music on hold")]
        [Html(DisableEntityIfFalse = "OnHoldFileName;text_OnHoldFileName")]
        [Group("Music on hold", "You can upload an audio file to be played when calls are put on hold. Please click 'Browse' to select the file.")]
        [Page("Advanced")]
        public bool EnableMusicOnHold { get; set; }

        /// <summary>
        /// Stays disabled until EnableMusicOnHold enables it. On save, an empty value is replaced
        /// by the stored file name if one exists.
        /// </summary>
        [DataMember]
        [DataType("Upload")]
        [Display(Name = "Music file")]
        [Html(Disabled = "disabled")]
        public string OnHoldFileName { get; set; }



        // HTTP SERVERS
        [DataMember]
        [Display(Name = "HTTP server port", Description = "The built-in web server provides access to the graphical user interface. Please specify the HTTP port.")]
        [Group("HTTP Server", "This option specifies which port is used by the web interface.")]
        [Range(1, 65535)]
        public int HttpServerPort { get; set; }

        /// <summary>
        /// On save, checking this while the stored IISUsed flag is set fails validation, but only
        /// when one of the web ports changed.
        /// </summary>
        [DataMember]
        [Display(Name = "Listen on HTTPS port")]
        [Html(DisableEntityIfFalse = "HttpsServerPort")]
        public bool HttpsEnabled { get; set; }

        /// <summary>
        /// Starts disabled and is enabled only while HttpsEnabled is checked.
        /// </summary>
        [DataMember]
        [Display(Name = "HTTPS server port", Description = "HTTPS will not work correctly until you configure it using the httpcfg/netsh command line tool. For more information please visit the link below.")]
        [Html(Disabled = "disabled")]
        [Range(1, 65535)]
        public int HttpsServerPort { get; set; }



        // EXPLORERING
        [Display(Name = "Enable telephone detection")]
        [Group("Telephone detection", "If you enable telephone detecting, the system will periodically check for VoIP phones on your local network. These phones can be found in the 'Phones' menu under 'Connections'.")]
        public bool TelephoneDetection { get; set; }



        // SMPP Server 
        [DataMember]
        [Display(Name = "SMPP server port", Description = "SMPP server will listen for clients on the given TCP port.")]
        [Group("SMPP Server", "This option specifies which port is used by the SMPP server.")]
        [Range(1, 65535)]
        public int SmppServerPort { get; set; }



        // LOGGING

        [DataMember]
        [DataType("ComboBox")]
        [Group("System logging", "This option specifies which log messages will appear in the system. More verbose levels produce more logs which can negatively effect the system\x2019s performance.")]
        [Page("Logging")]
        public GarmeNia.Util.Log.LogLevel LogLevel { get; set; }

        /// <summary>
        /// Part of the System logging group opened by LogLevel; the constructor starts it off.
        /// </summary>
        [DataMember]
        [Display(Name = "Enable SIP logging", Description = "If you enable SIP logging, the SIP log traffic will be saved to the system logs when Debug level is selected.")]
        public bool SIPLogEnabled { get; set; }

        /// <summary>
        /// Opens its own Network capturing group on the Logging page.
        /// </summary>
        [DataMember]
        [Display(Name = "Enable network capturing")]
        [Group("Network capturing", "Saving the network data is useful when troubleshooting network errors. Caution! This setting has a major effect on system\x2019s performance so it is highly recommended to disable network capturing in production environment.")]
        public bool NetworkCapture { get; set; }




        /// <summary>
        /// Initializes a new instance of the <see cref="PreferencesConfigGeneratorModel"/> class.
        /// </summary>
        public PreferencesConfigGeneratorModel()
        {
            // GetModelFromConfig replaces this list with the machine's addresses from
            // NetworkHelper.
            ListenedAddress = new List<string>();
            // Defaults for a new model: Error level logging, SIP logging off, music on hold on.
            LogLevel = GarmeNia.Util.Log.LogLevel.Error;

            SIPLogEnabled = false;
            // This default only affects a new form. On save the controller clears the flag
            // whenever the box is missing from the posted data.
            EnableMusicOnHold = true;


            // The default hold file is sounds\hold.wav in the folder of the running assembly.
            OnHoldFileName = Path.Combine(Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName, @"sounds\hold.wav");
            // Collections start empty so the binding and lookups never see null.
            AudioCodecs = new Dictionary<string, string>();
            VideoCodecs = new Dictionary<string, string>();
            // GetModelFromConfig replaces this with config.ListenedAddress, which may be null, and
            // its null-or-empty check handles that case.
            CurrentListenedAddress = new List<string>();
            CurrentAudioCodecs = new List<string>();
            CurrentVideoCodecs = new List<string>();

            // Replaced by the service's voices when the form is built. That list is also where the
            // TtsLanguage fallback comes from.
            TtsLanguages = new List<string>();
        }

        /// <summary>
        /// A helper field like the others marked ScaffoldColumn(true). The constructor does not set
        /// it, so it starts null.
        /// </summary>
        [ScaffoldColumn(true)]
        public VeltaBex.GUI.ConfigGenerator.ConfigHeader Header { get; set; }
    }
}
