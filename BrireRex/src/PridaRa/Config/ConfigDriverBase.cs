using System;
using System.Runtime.Serialization;
using PridaRa.Config;
using System.ComponentModel.DataAnnotations;
using VeltaBex.Config;
using GarmeNia.Settings.Attributes;
using VeltaBex.GUI.ConfigGenerator;
using GarmeNia.Encryption;
using EltaTor.ConfigGenerator.Attributes;

namespace PridaRa.Config
{
    /// <summary>
    /// Serializers only restore a subclass through a base-typed member if it is listed here, so a
    /// new driver config class needs both a ConfigKnownType and a KnownType entry.
    /// </summary>
    [DataContract]
    [ConfigKnownType(typeof(ConfigGSMModemDriver))]
    [ConfigKnownType(typeof(ConfigMockSlowDriver))]
    [ConfigKnownType(typeof(ConfigSmppDriver))]
    [KnownType(typeof(ConfigGSMModemDriver))]
    [KnownType(typeof(ConfigMockSlowDriver))]
    [KnownType(typeof(ConfigSmppDriver))]
    [Serializable]
    [ConfigClass(AllField = true)]
    public class ConfigDriverBase : EventArgs, ISmsConfig, IMessageHandlerConfig, IBaseExtensionConfig
    {
        /// <summary>
        /// Base defaults run before the subclass constructor, so a subclass SetDefault may
        /// overwrite PhoneNumber, Enabled or AllwaysHoldInContainer, as the GSM and SMPP configs
        /// do.
        /// </summary>
        public ConfigDriverBase()
        {
            // Empty until assigned, which the ID pattern below would reject because it needs at
            // least one character.
            ID = "";
            PhoneNumber = "+441234567";
            SubmitTimeOut = 30;
            DeliveryReportRequired = true;
            Enabled = true;
            CharsetSelectionPolicy = CharsetSelectionPolicy.Bestmatch;
            ProtocolWindowSize = 10;
            AllwaysHoldInContainer = true;
        }

        /// <summary>
        /// Set only by subclass constructors; a plain ConfigDriverBase leaves it null, so
        /// GetDriverType returns null for it.
        /// </summary>
        protected string typestring;

        public string GetDriverType()
        {
            return typestring;
        }

        /// <summary>
        /// Phonenumber of phone
        /// </summary>
        [DataMember]
        public string PhoneNumber { get; set; }
        
        /// <summary>
        /// The delivery management settings define whether you require delivery reports for sent Messages.
        /// Required is usually middle or high priority.
        /// </summary>
        [DataMember]
        public bool DeliveryReportRequired { get; set; }

        /// <summary>
        /// In case of timeout between driver and sms Or smsc.
        /// </summary>
        [DataMember]
        public SmppSubmitTimeOutAction SubmitTimeOutAction { get; set; }

        /// <summary>
        /// Gets or sets the submit timeout interval in seconds.
        /// </summary>
        /// <value>The submit timeout.</value>
        [DataMember]
        public int SubmitTimeOut { get; set; }

        /// <summary>
        /// Gets or sets the preferred character set.
        /// </summary>
        /// <value>The preferred character set.</value>
        [DataMember]
        public SupportedCharaterSets PreferedCharset { get; set; }

        /// <summary>
        /// Gets or sets the output character set selection policy.
        /// </summary>
        /// <value>The output character set selection policy.</value>
        [DataMember]
        public CharsetSelectionPolicy CharsetSelectionPolicy { get; set; }

        /// <summary>
        /// Gets or sets this connection window size.
        /// </summary>
        /// <value>The protocol window size.</value>
        [DataMember]
        public int ProtocolWindowSize { get; set; }

        /// <summary>
        /// Indicates that driver will hold the messages in message container
        /// </summary>
        /// <value>If true, and running in PbxDriver mode,
        /// the SMS Plugin will not transfer the ownership of the sms to the Sms Driver, instead
        /// the plugin will hold the ownership. The Driver will only mark the messages, and notify its exitence in a possible timely manner.</value>
        [DataMember]
        public bool AllwaysHoldInContainer { get; set; }


        /// <summary>
        /// Maps a driver kind to a fresh config with that driver's defaults; any kind not listed
        /// throws ArgumentException.
        /// </summary>
        static public ConfigDriverBase CreateDefaultDriverConfig(DriverType drvtype)
        {
            switch (drvtype)
            {
                case DriverType.Mock:
                    return new ConfigMockSlowDriver();
                case DriverType.Gsm:
                    return new ConfigGSMModemDriver();
                case DriverType.Smpp:
                    return new ConfigSmppDriver();
                default:
                    throw new ArgumentException("Not acceptable parameter.");
            }
        }
        
        #region -----------ISmsConfig members-------------

        /// <summary>
        /// Gets or sets the enabled.
        /// </summary>
        /// <value>The enabled.</value>
        [DataMember]
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        /// <value>The display name.</value>
        [DataMember]
        public string DisplayName { get; set; }


		/// <summary>
		/// The pattern allows only letters, digits, underscore and hyphen, with no spaces or dots,
		/// for example "smpp_1-main".
		/// </summary>
		[DataMember]
		[RegularExpression(@"^[A-Za-z0-9_-]+$", ErrorMessage = "This connection name is not valid.")]
        public string ID { get; set; }

        /// <summary>
        /// Not set by any constructor here, so it starts at zero.
        /// </summary>
        [DataMember]
	    public int MessagesPerMinute { get; set; }
		#endregion

    }

    /// <summary>
    /// Carries one driver config to event handlers; the reference is stored as given, including
    /// null.
    /// </summary>
    public class ConfigDriverEventArgs : EventArgs
    {
        public ConfigDriverBase DriverConfig { get; private set; }
        public ConfigDriverEventArgs(ConfigDriverBase configDriver)
        {
            DriverConfig = configDriver;
        }
    }
}
