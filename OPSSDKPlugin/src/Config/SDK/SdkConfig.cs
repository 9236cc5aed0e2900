/*
 * Holds the SDK listener settings that the generated configuration form edits and the config store
 * persists. The constructor defaults Port to 7778 and Enabled to true. ApiVersion is a data member
 * but not a config field, so the form never edits it; SdkGuiService.GetSettings fills it at
 * runtime instead. ConfigVersion is written as an attribute field, and ConfigIgnoreField keeps
 * Header out of the generated config.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using VeltaBex.Config;
using VeltaBex.GUI.ConfigGenerator;
using GarmeNia.Settings;
using GarmeNia.Settings.Attributes;
using EltaTor.ConfigGenerator.Attributes;

namespace OPSSDKPlugin.Config.SDK
{
    [ConfigClass(Name = "Configuration")]
    [DataContract]
    public class SdkConfig : EventArgs, IConfig, IBaseConfig, IConfigModel
    {
        public SdkConfig()
        {
            Port = 7778;
            Enabled = true;
        }

        [DataMember]
        [Required]
        [ConfigField]
        [Page("SDK")]
        [Group("SDK settings", "Call control, message sending and system configuration can be easily achieved with OPS SDK. This component can be used to connect to Larkfield Phone System XE, or to develop third party applications to implement the solutions of your own. You can find this component for the current Larkfield Phone System XE release and the related examples in the install directory under Examples/.NET API. \r\n Please specify the port which the .NET API clients use to connect to the phone system.")]
        public int Port { get; set; }
        [ScaffoldColumn(true)]
        [ConfigField]
        [DataMember]
        public bool Enabled { get; set; }
        [DataMember]
        [ScaffoldColumn(true)]
        public string ApiVersion { get; set; }

        #region Etc

        [ScaffoldColumn(true)]
        [ConfigField(IsAttribute = true)]
        [DataMember]
        public string ConfigVersion { get; set; }
        [ConfigIgnoreField]
        [ScaffoldColumn(true)]
        public ConfigHeader Header { get; set; }

        #endregion
    }
}
