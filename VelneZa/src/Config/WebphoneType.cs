/*
 * Chooses which webphone variant an extension uses. DataContract and EnumMember make the value
 * serialize by member name. The Display and Html attributes feed the generated configuration form:
 * descriptions, optional names and a preview image. ClickToCall's image also gets a left margin,
 * and DeveloperFriendly has no image.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using VelneZa.Client;
using EltaTor.ConfigGenerator.Attributes;

namespace VelneZa.Config
{
    [DataContract]
    public enum WebphoneType
    {
        [EnumMember]
        [Display(Description = "Simplified click to call phone for voice calls only")]
        [Html(AdditionalImageFor = "/DllResources/VelneZa/GUI/Content/click_to_call.gif", Style = "margin-left:78px")]
        ClickToCall,

        [EnumMember]
        [Display(Name = "Webphone with keypad", Description = "Fully featured webphone with Voice call and DTMF keypad functionality.")]
        [Html(AdditionalImageFor = "/DllResources/VelneZa/GUI/Content/dtmf_webphone.png")]
        DTMFWebphone,
        
        [EnumMember]
        [Display(Description = "This webphone is fully customizable by developers.")]
        DeveloperFriendly
    }
}
