/*
 * Configuration model for an extension that external API clients connect through. Its attributes
 * drive both data-contract serialisation and the generated configuration form.
 */
namespace VeltaBex.ApiExtension
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Linq.Expressions;
    using System.Runtime.Serialization;

    using VeltaBex.Config;
    using VeltaBex.GUI.ConfigGenerator;

    using GarmeNia.Settings.Attributes;

    using EltaTor.ConfigGenerator.Attributes;

    using GroupAttribute = EltaTor.ConfigGenerator.Attributes.GroupAttribute;
    using HtmlAttribute = EltaTor.ConfigGenerator.Attributes.HtmlAttribute;

    [ConfigClass]
    public class APIExtensionConfig : EventArgs, IBaseExtensionConfig, IConfigModel
    {
        /// <summary>
        /// New configurations start enabled.
        /// </summary>
        public APIExtensionConfig()
        {
            this.Enabled = true;
        }

        /// <summary>
        /// Required, digits only with at least one digit, and rendered read-only in the form.
        /// </summary>
        [Group("Identification", "This extension can be used to accept a client connecting through the Ozeki Phone System XE API. Using the API, you can build call assistants, call center clients, IVRs or any custom Voice or Messaging application. The phone number specified below is used in the dial plan to forward calls coming to or initiated by the client.")]
        [Display(Name = "Extension phone number")]
        [Html(Readonly = "readonly")]
        [Required]
        [DataMember]
        [RegularExpression(@"^[0-9]+$", ErrorMessage = "This extension number is not valid")]
        public string ID { get; set; }

        [ScaffoldColumn(true)]
        [DataMember]
        public bool Enabled { get; set; }

        /// <summary>
        /// Serialised with the other data members, but carries ConfigIgnoreField, unlike ID and
        /// Enabled.
        /// </summary>
        [ScaffoldColumn(true)]
        [ConfigIgnoreField]
        [DataMember]
        public ConfigHeader Header { get; set; }
    }
}
