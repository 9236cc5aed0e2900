/*
 * A data contract that carries an extension configuration's ID and enabled flag.
 */
using log4net;
using System;
using VeltaBex.Config.HTTP;
using GarmeNia;
using GarmeNia.Settings;
using System.ComponentModel.DataAnnotations;
using GarmeNia.Settings.Attributes;
using System.ComponentModel.Composition;
using System.Runtime.Serialization;
using VeltaBex.Config;

namespace DradaRia.Config
{
    [DataContract]
    public class HttpExtensionConfig : EventArgs, IBaseExtensionConfig
    {
        /// <summary>
        /// The ID is required and may contain only letters, digits, underscores and hyphens, so an
        /// ID such as "api-1" is valid and "api 1" is rejected.
        /// </summary>
        [DataMember]
        [RegularExpression("^[A-Za-z0-9_-]+$", ErrorMessage = "This connection name is not valid.")]
        [Required]
        public string ID { get; set; }

        [DataMember]
        public bool Enabled { get; set; }

    }
}
