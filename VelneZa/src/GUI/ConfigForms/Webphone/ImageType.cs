/*
 * Chooses between the built-in banner image and a custom one. The built-in option's preview image
 * is the same file as Pictures.OperatorOnline.
 */
using System.ComponentModel .DataAnnotations;
using EltaTor.ConfigGenerator.Attributes;

namespace VelneZa.GUI.ConfigForms.Webphone
{
    public enum ImageType
    {
        [Display(Name = "Built-in")]
        [Html(AdditionalImageFor = "/DllResources/VelneZa/GUI/Content/live_help_banner_v4_online.png")]
        BuiltIn,

        Custom
    }
}
