/*
 * Holds the settings of an ISDN connection: call limit, phone numbers, CAPI connection and data
 * block sizes, gain limits, echo cancellation and device. The constructor fills numeric defaults.
 * Equality and hashing look only at ID, so two instances with the same connection name count as
 * the same entry in comparisons and hash-based collections.
 */
using System;
using Newtonsoft.Json;
using VeltaBex.GUI.ConfigGenerator;
using GarmeNia.Settings.Attributes;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using EltaTor.ConfigGenerator.Attributes;

namespace VeltaBex.Config.ISDN
{
    [ConfigClass]
    [DataContract]
    public class ISDNProviderInfo : EventArgs, IBaseExtensionConfig
    {
        #region Public constants

        [DataContract]
        public enum UsedCallerIDType
        {
            [EnumMember]
            PrimaryPhoneNumber,

            [EnumMember]
            SpecifiedCallerID,

            [EnumMember]
            ExtensionSpecified
        }
        #endregion
        #region Constructor

        public ISDNProviderInfo()
        {
            Enabled = true;
            // -1 is the lowest value the Range attribute on MaxCalls allows.
            MaxCalls = -1;
            OutboundMaxGain = 30;
            InboundMaxGain = 0;
            OutboundEchoCancellation = false;
            CapiMaxConnections = 10;
            CapiMaxBDataBlocks = 7;
            CapiMaxBDataLength = 2048;
        }
        #endregion
        #region Properties
        [DataMember]
        [Required]
        [Range(-1, Int32.MaxValue)]
        public int MaxCalls { get; set; }

        [DataMember]
        [Required]
        public String PhoneNumbers { get; set; }


        [DataMember]
        public Int32 CapiMaxConnections { get; set; }
        [DataMember]
        public Int32 CapiMaxBDataBlocks { get; set; }
        [DataMember]
        public Int32 CapiMaxBDataLength { get; set; }

        [DataMember]
        public Int32 InboundMaxGain { get; set; }
        [DataMember]
        public Int32 OutboundMaxGain { get; set; }
        [DataMember]
        public bool OutboundEchoCancellation { get; set; }
        [DataMember]
        public String Device { get; set; }

        /// <summary>
        /// Only the ID is compared, so two instances with the same ID but different settings are
        /// equal. Two instances whose IDs are both null are also equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            ISDNProviderInfo other = obj as ISDNProviderInfo;
            return other != null && ID == other.ID;
        }

        /// <summary>
        /// Hashes the ID when it has one; with a null ID it falls back to the inherited hash.
        /// </summary>
        public override int GetHashCode()
        {
            if (ID != null)
                return ID.GetHashCode();
            return base.GetHashCode();
        }
        #endregion
        #region IBaseExtensionConfig
        [DataMember]
        public bool Enabled { get; set; }
        #endregion



        /// <summary>
        /// ConfigField stores this property under the name ConnectionName.
        /// </summary>
        [ConfigField(Name="ConnectionName")]
        [DataMember]
        public String ID { get; set; }
    }
}
