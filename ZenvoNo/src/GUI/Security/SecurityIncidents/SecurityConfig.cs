/*
 * Holds the anti-hacking thresholds, stored both as a data contract and as a settings config, and
 * posted directly as the form model. The constructor starts with the feature disabled, the three
 * thresholds at -1 (which the descriptions define as "feature off"), and a blacklist interval of
 * 60 minutes. Range attributes bound the thresholds. A pattern on the text form of each value
 * rejects anything that starts with "0", which for an int means exactly 0.
 */
using GarmeNia.Settings;
using GarmeNia.Settings.Attributes;
using VeltaBex.GUI.ConfigGenerator;
using EltaTor.ConfigGenerator.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using IConfig = VeltaBex.Config.IBaseConfig;

namespace ZenvoNo.GUI.Security.SecurityIncidents
{
    [ConfigClass, EltaTor.ConfigGenerator.Attributes.Html(IncludeJavascript = "/DllResources/ZenvoNo/GUI/Scripts/sipSecurity.js")]
    [DataContract]
    class SecurityConfig : EventArgs, GarmeNia.Settings.IConfig, IConfig, IConfigModel
    {
        public SecurityConfig()
        {
            Enabled = false;
            NumberOfFailedAuthentications = -1;
            FailedAuthenticationRequests = -1;
            UnansweredChallengeRequest = -1;
            // TimeSpan.FromHours(1).TotalMinutes is 60.0, which the cast turns into 60.
            BackListIntervalInMinutes = (int)TimeSpan.FromHours(1).TotalMinutes;
        }

        [Group("Anti-Hacking", "Here you can set the system security parameters.")]
        [DataMember]
        [Display(Name = "Enable security settings", Description = "If this check box is checked, the system will create security statistics for SIP extensions.")]
        public bool Enabled { get; set; }

        [DataMember]
        [Display(Name = "Number of failed login attempts", Description = "If the number of failed login attempts on the PBX’s configuration layout exceeds this value within a period of time, the IP address will be put into the Blacklist. If set to -1, the PBX will not use this feature.")]
        [Range(-1, 100)]
        [RegularExpression("^[^0].*", ErrorMessage = "This option cannot be 0.")]
        public int NumberOfFailedAuthentications { get; set; }

        [Display(Name = "Failed authentication requests", Description = "If the number of failed authentication requests originating from a SIP account exceeds this value within a period of time, the IP address will be added to the Blacklist. If set to -1, the PBX will not use this feature.")]
        [Range(-1, 1000)]
        [DataMember]
        [RegularExpression("^[^0].*", ErrorMessage = "This option cannot be 0.")]
        public int FailedAuthenticationRequests { get; set; }

        [Display(Name = "Number of unanswered challenge requests", Description = "The amount of incoming SIP messages to the server which Ozeki Phone System XE will tolerate within a period of time. After this, the IP address will be put into the blacklist. If set to -1, the PBX will not use this feature.")]
        [RegularExpression("^[^0].*", ErrorMessage = "This option cannot be 0.")]
        [Range(-1, 10000)]
        [DataMember]
        public int UnansweredChallengeRequest { get; set; }

        /// <summary>
        /// This field has no Range attribute, so only the pattern constrains it, keeping it off 0.
        /// </summary>
        [Display(Name = "IP address blacklist interval (in minutes)", Description = "This time interval specifies how long the will IP address be in the blacklist.")]
        [RegularExpression("^[^0].*", ErrorMessage = "This option cannot be 0.")]
        [DataMember]
        public int BackListIntervalInMinutes { get; set; }

        /// <summary>
        /// Written as an attribute rather than an element by the settings serializer.
        /// </summary>
        [DataMember]
        [ScaffoldColumn(true)]
        [ConfigField(IsAttribute = true)]
        public string ConfigVersion { get; set; }

        /// <summary>
        /// Excluded from settings storage by ConfigIgnoreField, and without a DataMember attribute,
        /// so neither serializer stores it.
        /// </summary>
        [ScaffoldColumn(true)]
        [ConfigIgnoreField]
        public ConfigHeader Header { get; set; }
    }
}
