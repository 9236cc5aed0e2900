/*
 * Form model for one blacklist entry, rendered by the config generator from its attributes
 * together with a blacklist page script. Addresses are edited as one text-area string and the
 * expiration date as plain text. The controller turns these into the config's address list and
 * DateTime.
 */
using System.ComponentModel.DataAnnotations;
using VeltaBex.GUI.ConfigGenerator;
using EltaTor.ConfigGenerator;
using EltaTor.ConfigGenerator.Attributes;

namespace ZenvoNo.GUI.Security.BlacklistEntry
{
    [Html(Title = "Blacklist entry: {ProfileName}", IncludeJavascript = "DllResources/ZenvoNo/GUI/Scripts/blacklist.js")]
    public class BlacklistEntryGeneratorModel : VeltaBex.GUI.ConfigGenerator.IConfigModel
    {
        [Display(Name = "Rule name")]
        [Required]
        [Group("Blacklist settings")]
        public string ProfileName { get; set; }

        [DataType("Hidden")]
        public string ID { get; private set; }

        [Required]
        [Display(Name = "Expiration date")]
        public string ExpirationDate { get; set; }

        /// <summary>
        /// Because of Required, an empty text area fails here, before the controller's per-line
        /// address check runs.
        /// </summary>
        [Required(ErrorMessage = "You have to provide at least one IP address")]
        [DataType("TextArea")]
        [Display(Name = "Blocked IP addresses", Description = "Here you can list one or more IP address (one per line), or you can provide IP address ranges. For example: 192.168.0.1-192.168.0.100")]
        public string HostsOrIPs { get; set; }

        [DataType("TextArea")]
        [Display(Name = "Description")]
        public string Description { get; set; }

        [ScaffoldColumn(true)]
        public ConfigHeader Header { get; set; }
    }
}
