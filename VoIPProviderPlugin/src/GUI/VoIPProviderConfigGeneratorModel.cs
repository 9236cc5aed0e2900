/*
 * Defines the form model that the configuration generator renders for one VoIP provider
 * connection, with attributes that place each field on a page and in a group and set its label,
 * validation and client-side hooks. The constructor seeds defaults close to those of
 * VoIPProviderConfig and fills the template combo box from the cached known provider list, which
 * loads that list on first use. The controller converts between this model and VoIPProviderConfig
 * and moves the two parameter mappings across itself. The included sipmapper.js script supplies
 * the voipMapper object that the combo box calls on change.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using VeltaBex.GUI;
using VeltaBex.GUI.ConfigGenerator;
using EltaTor.ConfigGenerator.Attributes;
using System.ComponentModel.DataAnnotations;
using GarmeNia.Encryption;
using VoIPProviderPlugin.Config;
using VoIPProviderPlugin.GUI.Model;

namespace VoIPProviderPlugin.GUI
{
    [DataContract]
    [Html(IncludeJavascript = "/DllResources/ZenvoNo/GUI/Scripts/sipmapper.js")]
    public class VoIPProviderConfigGeneratorModel : IConfigModel
    {
        /// <summary>
        /// Unlike VoIPProviderConfig, LocalPort and ExpirationTime get no default here and start at
        /// 0.
        /// </summary>
        public VoIPProviderConfigGeneratorModel()
        {
            Enabled = true;
            RegisterWithDomain = true;
            AuthSameAsUser = true;
            RemotePort = 5060;
            MaxCalls = -1;
            IPAddress = VoIPProviderConfig.IPAddressDiscoverMethod.STUNDiscoverServer;
            // Each mapping view model is prepared for its direction here, and the controller's
            // GetModelFromConfig later assigns the stored mapping to its MappingConfig.
            OutboundParameterMapping = new SIPMappingViewModel();
            OutboundParameterMapping.AddOutboundProperties();
            InboundParameterMapping = new SIPMappingViewModel();
            InboundParameterMapping.AddInboundProperties();
            // Only template names reach the form; KnownVoipProviderConfigurations.Get and the
            // controller's GetProviderConfiguration resolve a name to its full data.
            VoipProviders = KnownVoipProviderConfigurations.Configs.ProviderConfigurations.Select(p => p.ProviderName).ToList();
        }
        
        /// <summary>
        /// The pattern needs at least one character and accepts only letters, digits, underscore
        /// and hyphen, so "office-pbx_2" passes and "office pbx" fails on the space; the field is
        /// rendered read-only.
        /// </summary>
        [Page("General"), Group("Identification", "Specify a unique name for this connection. This can be the name of the VoIP service provider you connect to, or the hostname of the pbx system that serves this account. It cannot contain spaces and special characters."), Required, Display(Name = "Connection Name"), Html(Readonly = "readonly"),
        RegularExpression("^[A-Za-z0-9_-]+$", ErrorMessage = "This connection name is not valid.")]
        public string ID { get; set; }
        
        /// <summary>
        /// Changing the selection runs voipMapper.providerTemplateChanged() in the browser.
        /// </summary>
        [DataType("ComboBox"), Html(OnChange = "voipMapper.providerTemplateChanged();"), Group("VoIP provider templates", "These pre-defined templates let you configure this connection to your VoIP provider with a few easy clicks."),
        Display(Name = "Provider template")]
        public List<string> VoipProviders { get; set; }

        [ScaffoldColumn(true)]
        public string VoipProvider { get; set; }

        [Group("Account Details", "Enter the SIP account details provided by your VoIP provider or PBX administrator."), DataMember, Required]
        public string Username { get; set; }

        [Display(Name = "Authentication Name"), DataMember]
        public string AuthName { get; set; }

        /// <summary>
        /// Rendered as a password input, and unlike VoIPProviderConfig.Password it is not marked
        /// Required here.
        /// </summary>
        [DataMember, DataType( System.ComponentModel.DataAnnotations.DataType.Password)]
        public string Password { get; set; }

        [DataMember, Required]
        public string Domain { get; set; }

        [Display(Name = "Outbound proxy"), DataMember]
        public string ProxyAddr { get; set; }

        [DataMember, Required, Range(1, 65535)]
        public int RemotePort { get; set; }

        [DataMember, Required, Range(1, 65535)]
        public int LocalPort { get; set; }

        [DataMember]
        public bool RegisterWithDomain { get; set; }

        [DataType("RadioList"), Page("Advanced"), Group("IP address to use through NAT firewalls", "When a VoIP phone call is made to a destination outside your LAN, your public IP address is sent in a SIP message to the other party, to let it know where it should send RTP traffic. Please specify a method to determine your public IP address."),
        Display(Name = "Discover IP Address"), DataMember]
        public VoIPProviderConfig.IPAddressDiscoverMethod IPAddress { get; set; }

        [Group("Call capacity", "The following option specifies the maximum number of simultaneous calls in this provider."), Display(Name = "Maximum number of simultaneous calls", Description = "Set to -1 for unlimited."), DataMember, Required, Range(-1, int.MaxValue)]
        public int MaxCalls { get; set; }

        /// <summary>
        /// Accepts 30 to 65535 seconds, the upper bound being ushort.MaxValue.
        /// </summary>
        [Group("Advanced settings", ""), Range(30, ushort.MaxValue), Display(Name = "Register every:", Description="The amount of time after the SIP account registration expires (in seconds)."), DataMember, Required]
        public int ExpirationTime { get; set; }

        /// <summary>
        /// Both mapping pages use the custom SIPMapping.cshtml view instead of generated fields,
        /// with the warning text shown in the group description.
        /// </summary>
        [Page("Outbound parameters"), Group("Parameter mapping", "Defining this parameter mapping requires <b>SIP knowledge</b>. Any unsupervised or unnecessary changes can cause this voip provider to <b>malfunction</b>."), Html(CustomView="~/GUI/Views/SIPMapping.cshtml"), DataMember]
        public SIPMappingViewModel OutboundParameterMapping { get; set; }

        [DataMember, Html(CustomView="~/GUI/Views/SIPMapping.cshtml"), Page("Inbound parameters"), Group("Parameter mapping", "Defining this parameter mapping requires <b>SIP knowledge</b>. Any unsupervised or unnecessary changes can cause this voip provider to <b>malfunction</b>.")]
        public SIPMappingViewModel InboundParameterMapping { get; set; }
        
        
        [ScaffoldColumn(true)]
        public bool Enabled { get; set; }

        [DataMember]
        [ScaffoldColumn(true)]
        public string ManualIP { get; set; }

        [DataMember]
        [ScaffoldColumn(true)]
        public string STUNServer { get; set; }

        [DataMember]
        [ScaffoldColumn(true)]
        public bool AuthSameAsUser { get; set; }

        [ScaffoldColumn(true)]
        public ConfigHeader Header { get; set; }
    }
}
