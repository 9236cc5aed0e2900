using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using VeltaBex.Config.SIP;
using GarmeNia.Settings;
using GarmeNia.Settings.Attributes;
using VeltaBex.GUI.ConfigGenerator;
using EltaTor.ConfigGenerator.Attributes;

namespace VeltaBex.Config.SIPTrunk
{
    /// <summary>
    /// Represents the configuration settings of a PSTN line.
    /// </summary>
    [HtmlAttribute(IncludeJavascript = "/DllResources/OzDatabasePlugin/GUI/Scripts/dbConnectionViewHelper.js" +
                                       ";/DllResources/TalveRia/Scripts/pstnmapper.js")]
    [ConfigClass(AllField = true)]
    public class PSTNConfig : EventArgs, IBaseExtensionConfig, ISIPExtensionInfo, IConfigModel
    {
        /// <summary>
        /// The unique identifier of the PSTN line.
        /// </summary>
        [DataMember]
        [ConfigField(Name = "ConnectionName")]
        [Required]
        public string ID { get; set; }
        
        /// <summary>
        /// Gets or sets the mode of the PSTN.
        /// </summary>
        /// <value>
        /// The mode.
        /// </value>
        [DataMember]
        [ScaffoldColumn(true)]
        public PSTNMode Mode { get; set; }

        /// <summary>
        /// Gets the gateway adress.
        /// </summary>
        /// <value>
        /// The gateway adress.
        /// </value>
        [DataMember]
        [ScaffoldColumn(true)]
        public string GatewayAddress { get; set; }

        /// <summary>
        /// Gets the gateway port.
        /// </summary>
        /// <value>
        /// The gateway port.
        /// </value>
        [DataMember]
        [ScaffoldColumn(true)]
        [Range(1, 65535)]
        public int GatewayPort { get; set; }

        /// <summary>
        /// Gets the username.
        /// </summary>
        /// <value>
        /// The username.
        /// </value>
        [DataMember]
        [ScaffoldColumn(true)]
        public string Username { get; set; }
        /// <summary>
        /// Gets the name of the authorization.
        /// </summary>
        /// <value>
        /// The name of the authorization.
        /// </value>
        [DataMember]
        [ScaffoldColumn(true)]
        public string AuthorizationName { get; set; }


        /// <summary>
        /// Gets the password.
        /// </summary>
        /// <value>
        /// The password.
        /// </value>
        [DataMember]
        [ScaffoldColumn(true)]
        public string Password { get; set; }



        /// <summary>
        /// Gets the maximum simultaneous calls.
        /// </summary>
        /// <value>
        /// The maximum simultaneous calls.
        /// </value>
        [DataMember]
        [Required]
        public int MaxSimultaneousCalls { get; set; }


        /// <summary>
        /// The outbound parameter mapping
        /// </summary>
        [DataMember]
        public SIPMappingConfig OutboundParameterMapping { get; set; }

        /// <summary>
        /// The inbound parameter mapping
        /// </summary>
        [DataMember]
        public SIPMappingConfig InboundParameterMapping { get; set; }


        /// <summary>
        /// Gets the free text description of the connection.
        /// </summary>
        /// <value>
        /// The Description.
        /// </value>
        [DataMember]
        [ScaffoldColumn(true)]
        public string Description { get; set; }

        /// <summary>
        /// Free-text field with no XML doc; the code gives no format for it, so nothing here splits
        /// or validates the value.
        /// </summary>
        [DataMember]
        [ScaffoldColumn(true)]
        public string OtherPhoneNumbers { get; set; }

        /// <summary>
        /// Gets the incoming IP address.
        /// </summary>
        /// <value>
        /// The incoming IP address.
        /// </value>
        [DataMember]
        [ScaffoldColumn(true)]
        public string LastIPAddress { get; set; }

        /// <summary>
        /// Gets a value indicating whether this <see cref="PSTNConfig"/> is enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if enabled; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        [ScaffoldColumn(true)]
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets the friendlyname of the PSTN.
        /// </summary>
        /// <value>
        /// The name of the display.
        /// </value>
        [DataMember]
        [ScaffoldColumn(true)]
        public string DisplayName { get; set; }

        /// <summary>
        /// Not marked DataMember, so it is left out wherever only DataMember properties are
        /// serialized.
        /// </summary>
        [ScaffoldColumn(true)]
        public string UserAgentName { get; set; }


        /// <summary>
        /// Excluded from the config fields and not a DataMember, so it carries GUI header data only
        /// and is not stored with the line.
        /// </summary>
        [ConfigIgnoreField]
        [ScaffoldColumn(true)]
        public VeltaBex.GUI.ConfigGenerator.ConfigHeader Header { get; set; }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PSTNConfig"/> class.
        /// </summary>
        public PSTNConfig()
        {
            // Starts as an empty string rather than null, so code that reads Description on a new
            // line never sees null.
            Description = string.Empty;
            // 5060 lies inside the Range(1, 65535) check on GatewayPort, so a new line passes
            // validation before a port is entered.
            GatewayPort = 5060;
            Enabled = true;
            // One concurrent call by default; a larger trunk has to raise this by hand.
            MaxSimultaneousCalls = 1;
            Mode = PSTNMode.SIPTrunk;
            // Outbound mapping fills the request URI, From and To headers of calls sent to the
            // gateway. Host parts take the gateway address and user parts take the called number
            // or connection name.
            OutboundParameterMapping = new SIPMappingConfig();
            OutboundParameterMapping.Mappings.Add(new SIPMappingItem(SIPHeaderPart.RequestUri_Host, SIPMappingProperty.GatewayAddress));
            OutboundParameterMapping.Mappings.Add(new SIPMappingItem(SIPHeaderPart.RequestUri_User, SIPMappingProperty.CalledNumber));

            // The From user is the connection name, which is this line's ID, so renaming ID
            // changes what the gateway sees as the caller.
            OutboundParameterMapping.Mappings.Add(new SIPMappingItem(SIPHeaderPart.From_User, SIPMappingProperty.ConnectionName));
            OutboundParameterMapping.Mappings.Add(new SIPMappingItem(SIPHeaderPart.From_Host, SIPMappingProperty.GatewayAddress));

            OutboundParameterMapping.Mappings.Add(new SIPMappingItem(SIPHeaderPart.To_User, SIPMappingProperty.CalledNumber));
            OutboundParameterMapping.Mappings.Add(new SIPMappingItem(SIPHeaderPart.To_Host, SIPMappingProperty.GatewayAddress));

            // Inbound mapping runs the other way. It reads header parts of calls arriving from the
            // gateway into call properties such as CallerID and CalledNumber.
            InboundParameterMapping = new SIPMappingConfig();
            InboundParameterMapping.Mappings.Add(new SIPMappingItem(SIPHeaderPart.From_User, SIPMappingProperty.CallerID));
            InboundParameterMapping.Mappings.Add(new SIPMappingItem(SIPHeaderPart.From_Host, SIPMappingProperty.CallerHostPort));

            InboundParameterMapping.Mappings.Add(new SIPMappingItem(SIPHeaderPart.To_DisplayName, SIPMappingProperty.CalledDisplayName));
            InboundParameterMapping.Mappings.Add(new SIPMappingItem(SIPHeaderPart.To_User, SIPMappingProperty.CalledNumber));
            InboundParameterMapping.Mappings.Add(new SIPMappingItem(SIPHeaderPart.To_Host, SIPMappingProperty.CalledHostPort));
            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PSTNConfig"/> class.
        /// </summary>
        /// <param name="extensionID">The extension ID.</param>
        public PSTNConfig(string extensionID)
            : this()
        {
            // Set after this() runs, so the default mappings are already in place when the ID is
            // assigned.
            ID = extensionID;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PSTNConfig"/> class.
        /// </summary>
        /// <param name="extensionID">The extension ID.</param>
        /// <param name="userName">Name of the user.</param>
        /// <param name="authorizationName">Name of the authorization.</param>
        /// <param name="password">The password.</param>
        /// <param name="gatewayAddress">The gateway address.</param>
        /// <param name="isEnabled">if set to <c>true</c> [is enabled].</param>
        public PSTNConfig(string extensionID, string userName, string authorizationName, string password, string gatewayAddress, bool isEnabled)
            : this(extensionID)
        {
            // Runs after this(extensionID), which leaves the default port, mode and mappings in
            // place. Only these five fields override the defaults.
            Username = userName;
            AuthorizationName = authorizationName;
            Password = password;
            Enabled = isEnabled;
            GatewayAddress = gatewayAddress;
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            var compareTo = obj as PSTNConfig;
            if (compareTo == null)
            {
                return false;
            }

            // Two lines count as equal on ID alone, even when their gateway, credentials or
            // mappings differ.
            if (compareTo.ID != ID)
            {
                return false;
            }

            

            return true;
        }


        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // Hashes by ID to match Equals. With a null ID it falls back to reference hashing, so
            // two null-ID objects that Equals calls equal may hash differently.
            if (ID != null)
                return ID.GetHashCode();
            return base.GetHashCode();
       }
    }
}
