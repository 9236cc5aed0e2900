/*
 * Holds the settings of one webphone entry as a data contract, so each data member is serialized
 * and the required ones are checked through data annotations. The constructor starts every
 * instance as a DTMF webphone with an empty input field list.
 */
namespace VelneZa.Config
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using Ozeki.VoIP;

    using VeltaBex.Config;

    using GarmeNia.Settings.Attributes;

    using System.ComponentModel.DataAnnotations;

    [DataContract]
    [ConfigClass]
    public class WebphoneConfig : EventArgs, IBaseExtensionConfig
    {
        public WebphoneConfig()
        {
            this.WebphoneType = WebphoneType.DTMFWebphone;
            // Starts as an empty list rather than null, so callers can add fields to a new config
            // at once.
            this.InputFields = new List<string>();
        }

        [DataMember]
        public List<string> InputFields { get; set; }

        [Required]
        [DataMember]        
        public WebphoneType WebphoneType { get; set; }

        [Required]
        [DataMember]
        public string WebsiteUrlOnline { get; set; }

        [Required]
        [DataMember]
        public string WebsiteUrlOffline { get; set; }

        [DataMember]
        public string DefaultRingGroup { get; set; }

        [DataMember]
        public bool DoNotDisplayOfflineImage { get; set; }

        #region IBaseEntityConfig

        [DataMember]
        public bool Enabled { get; set; }

        [DataMember]
        public string DisplayName { get; set; }

        /// <summary>
        /// Stored under the config field name ConnectionName. For example, "sales_1" matches the
        /// pattern, but "sales 1" fails because of the space.
        /// </summary>
        [Required]
        [DataMember]
        [RegularExpression("^[A-Za-z0-9_-]+$", ErrorMessage = "This connection name is not valid.")]
        [ConfigField(Name = "ConnectionName")]
        public string ID { get; set; }

        #endregion
    }
}
