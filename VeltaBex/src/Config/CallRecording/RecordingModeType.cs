/*
 * Lists which calls get recorded, from all calls down to a specific extension, outside line,
 * extension range, caller ID or dialed number. Any is pinned to 0, so the rest count up to
 * DialedNumber at 7, and each is serialized by name.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using EltaTor.ConfigGenerator.Attributes;
using GarmeNia.Settings;


namespace VeltaBex.Config.CallRecording
{
    [Serializable]
    [DataContract]
    public enum RecordingModeType
    {
        [EnumMember]
        [Display(Name = "Any")]
        Any = 0,

        [EnumMember]
        [Display(Name = "Any extension")]
        AnyExtension,

        [EnumMember]
        [Display(Name = "Any outside line")]
        AnyOutsideLine,

        [EnumMember]
        [Display(Name = "Specific extension")]
        [HtmlAttribute(AdditionalComboboxFor = "SpecificExtensionSelects")]
        SpecificExtension,

        [Display(Name = "Specific outside line")]
        [EnumMember]
        [HtmlAttribute(AdditionalComboboxFor = "SpecificOutsideLineSelects")]
        SpecificOutsideLine,

        /// <summary>
        /// AdditionalRangeFor holds two property names split by a pipe, MinRange and MaxRange, each
        /// bound to its own input.
        /// </summary>
        [EnumMember]
        [Display(Name = "Extension range")]
        [HtmlAttribute(AdditionalRangeFor = "MinRange|MaxRange")]
        ExtensionRange,

        [EnumMember]
        [Display(Name = "Caller ID")]
        [HtmlAttribute(AdditionalTextBoxFor = "CallerID")]
        CallerID,

        [EnumMember]
        [Display(Name = "Dialed number")]
        [HtmlAttribute(AdditionalTextBoxFor = "DialedNumber")]
        DialedNumber
    }
}
