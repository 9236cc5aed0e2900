/*
 * Chooses between the built-in voicemail flow and a script-driven custom one. EnumMember without a
 * Value serializes each member by its name.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace VeltaBex.Config.Voicemail
{
    [DataContract]
    public enum VoiceMailBehaviour
    {
        [EnumMember]
        Default = 0, //default should be the first element

        [EnumMember]
        [Display(Description = "The custom behaviour lets you customize your voicemail using GartaTor scripts and predefined parameters.")]
        Custom = 1
    }
}
