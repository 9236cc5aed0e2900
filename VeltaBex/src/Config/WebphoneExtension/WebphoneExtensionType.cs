/*
 * Names the two webphone extension kinds offered in the GUI. Each is serialized by member name and
 * carries a display label and description.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace VeltaBex.Config.WebphoneExtension
{
    [DataContract]
    public enum WebphoneExtensionType
    {
        [EnumMember]
        [Display(Name = "Webphone with keypad", Description = "Fully featured webphone with Voice call and DTMF keypad functionality.")]
        WebphoneWithKeypad = 0,

        [Display(Name = "Developer friendly", Description = "This webphone is fully customizable by developers.")]
        [EnumMember]
        DeveloperFriendly = 1,
    }
}
