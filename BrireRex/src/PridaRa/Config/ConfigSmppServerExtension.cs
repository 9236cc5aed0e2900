using VeltaBex.Config;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using EltaTor.ConfigGenerator.Attributes;
using GarmeNia.Settings.Attributes;
using VeltaBex.GUI.ConfigGenerator;
using GarmeNia.Encryption;

namespace PridaRa.Config
{
    /// <summary>
    /// No KnownType list here, because this class is not used through a base-typed member.
    /// </summary>
    [DataContract]
    [ConfigClass]
    public class ConfigSmppServerExtension : EventArgs, IConfigModel, IMessageHandlerConfig, IBaseExtensionConfig
    {
        /// <summary>
        /// Only the container flag gets a default; Enabled starts false and ID and Password start
        /// null until set.
        /// </summary>
        public ConfigSmppServerExtension()
        {
            AllwaysHoldInContainer = true;
        }

        /// <summary>
        /// Id of the user (login name or id for SSL client's certificate )  or simple client
        /// </summary>
        [DataMember]
        [Required]
        [Display(Name = "SMPP username (same as extension phone number)")]
        [RegularExpression(@"^[0-9\w]+$", ErrorMessage = "This SMPP username is not valid")]
        [HtmlAttribute(Readonly = "readonly")]
        [Group("Settings", "Specify the login details for your SMPP Client.")]
        public string ID { get; set; }

        /// <summary>
        /// Password or secret of the user
        /// </summary>
        [DataMember]
        [Required]
        [DataType(DataType.Password)]
        [Display(Name = "SMPP password")]
        [Encrypt]
        public string Password { get; set; }

        /// <summary>
        /// Indicates that SMS plugin will hold the wainting messages in the message container for this client.
        /// </summary>
        /// <remarks>
        ///     Return value: 
        ///     true: the smspugin wwill hold the message in its internal container. (default)
        /// </remarks>
        [DataMember]
        [ScaffoldColumn(true)]
        public bool AllwaysHoldInContainer { get; set; }

        /// <summary>
        /// Defaults to false, so a new client login stays disabled until turned on.
        /// </summary>
        [DataMember]
        [ScaffoldColumn(true)]
        public bool Enabled { get; set; }

        /// <summary>
        /// Not set anywhere here; it holds whatever value was last stored.
        /// </summary>
        [DataMember]
        [ScaffoldColumn(true)]
        public string LastIPAddress { get; set; }

        /// <summary>
        /// Range allows 0 to 60000; 0 means the license speed is used, and a larger value cannot go
        /// beyond that speed.
        /// </summary>
        [DataMember]
        [Range(0, 60000)]
        [Display(Name = "Override message processing speed (MPM)", Description = "This option enables you to control the message processing speed of this given extension or outside line. If left blank, the message processing speed of your license will be used instead. Please note that you can not exceed the speed of your license, and the message processing speed is shared between all message processing extensions or outside lines in Ozeki Phone System XE. Set 0 for default value.")]
        [Group("Message processing capabilities", "This option determines the message processing speed of this extension or outside line.")]
        public int MessagesPerMinute { get; set; }

        /// <summary>
        /// Gets or sets the header.
        /// </summary>
        /// <value>
        /// The header.
        /// </value>
        [ScaffoldColumn(true)]
        [ConfigIgnoreField]
        public ConfigHeader Header
        {
            // Excluded from config storage by ConfigIgnoreField, so it is never saved with the
            // settings.
            get;
            set;
        }
    }
}
