using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using VeltaBex.GUI.ConfigGenerator;
using GarmeNia.Settings.Attributes;
using EltaTor.ConfigGenerator.Attributes;

namespace VeltaBex.Config.GartatorExtension
{
    /// <summary>
    /// Each gartator extension has its own configuration
    /// </summary>
    [ConfigClass]
    [HtmlAttribute(IncludeJavascript = "/DllResources/BeltaLix/GUI/Scripts/ivrconfig.js")]
    public class GartaTorExtensionConfig : EventArgs, IBaseExtensionConfig, IConfigModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GartaTorExtensionConfig"/> class.
        /// </summary>
        public GartaTorExtensionConfig()
        {
            // A new extension starts enabled with a short demo script, so it answers calls before
            // any script is written.
            Enabled = true;
            IncomingGartaTor = @"<GartaTor>
   <Delay>2</Delay>
   <Speak>Hello, this is in GartaTor script!</Speak>
</GartaTor>";
        }

        #region Profile information section
        /// <summary>
        /// Gets or sets the phone number of the extension.
        /// </summary>
        /// <value>
        /// The extension_ number.
        /// </value>
        [DataMember]
        [Display(Name = "Extension phone number")]
        [HtmlAttribute(Readonly = "readonly")]
        [Required]
        [RegularExpression(@"^[0-9]+$", ErrorMessage = "This extension number is not valid")]
        [Group("Identification")]
        public string ID { get; set; }

        /// <summary>
/// Gets or sets a value indicating whether this <see cref="GartaTorExtensionConfig"/> is enabled.
/// </summary>
/// <value>
///   <c>true</c> if enabled; otherwise, <c>false</c>.
/// </value>
[DataMember]
[ScaffoldColumn(true)]
public bool Enabled { get; set; }
        #endregion


        /// <summary>
        /// Incoming GartaTor
        /// </summary>
        [DataMember]
        [HtmlAttribute(CustomView = "~/GUI/Views/Gartator/CodeMirror.cshtml")]
        [Group("GartaTor to execute")]
        [Display(Description = "The given GartaTor will be executed when this extension receives a call.", Name = "Incoming call GartaTor")]
        public string IncomingGartaTor { get; set; }

        /// <summary>
        /// GUI header only. It is left out of the stored config and is not a DataMember.
        /// </summary>
        [ConfigIgnoreField]
        [ScaffoldColumn(true)]
        public VeltaBex.GUI.ConfigGenerator.ConfigHeader Header { get; set; }
    }
}
