using VeltaBex.Config;
using VeltaBex.GUI.ConfigGenerator;
using GarmeNia.Settings;
using GarmeNia.Settings.Attributes;
using EltaTor.ConfigGenerator.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace VelneZa.Config
{
    /// <summary>
    /// Only [DataMember] properties take part in data-contract serialization. ConfigVersion and
    /// Header rely on the config attributes instead.
    /// </summary>
    [DataContract]
    [ConfigClass]
    public class JavascriptApiSettings : EventArgs, IConfig, IConfigModel
    {
        /// <summary>
        /// Off by default, as set in JavascriptApiConfigStore. When it is on, routing decisions can
        /// be intercepted by evaluating script code.
        /// </summary>
        [Display(Name = "Enable routing interception")]
        [Page("General")]
        [Group("Routing interception", "This option enables the built-in javascript interceptor which can be used to intercept routing " +
            "decisions based on the evaluation of the javascript code.")]
        [DataMember]
        public bool UseJavascriptInterceptor { get; set; }

        [ScaffoldColumn(true)]
        [DataMember]
        public bool Enabled { get; set; }

        [ScaffoldColumn(true)]
        [ConfigField(IsAttribute = true, IsRequired = true)]
        public string ConfigVersion { get; set; }


        [ScaffoldColumn(true)]
        [ConfigIgnoreField]
        public ConfigHeader Header { get; set; }
    }
}
