/*
 * Describes the user add and edit form as a data contract, with attributes on each property
 * choosing its page, group, label, input type and validation rules. The controller turns this
 * model into a stored user config and back, and it fills AccessProfileIds with the selectable
 * profiles.
 */
#region Using Directives

using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using VeltaBex.Config.Addressbook;
using VeltaBex.GUI.ConfigGenerator;
using ZenvoNo.GUI;
using EltaTor.ConfigGenerator.Attributes;

#endregion

namespace ZenvoNo.GUI.User.Models
{
    /// <summary>
    /// Config model for User Extension.
    /// This model builds up the layout of Edit and Add Config page.
    /// It also validates the configuration, prevents sending invalid configs.
    /// </summary>
    [DataContract]
    public class UserConfigModel : IConfigModel
    {
        /// <summary>
        /// Must be 2 to 100 ASCII letters or digits: "bob01" passes, while "bob_01" and "b" fail.
        /// It is shown read-only, and it is the property the controller uses as the config ID.
        /// </summary>
        [DataMember]
        [HtmlAttribute(Readonly = "readonly")]
        [RegularExpression(@"^[a-zA-Z0-9]{2,100}$", ErrorMessage = "The username is not valid.")]
        [GroupAttribute("Account Details", "Please specify the user account details. User's devices can connect to the PBX using the information provided below.")]
        [Page("General")]
        [Required]
        public string Username { get; set; }

        [Required]
        [DataType(DataType.Password)]
        [DataMember]
        public string Password { get; set; }

        [DataMember]
        [StringLength(100)]
        [Display(Name = "All device ring phone number", Description = "If anybody call this number, then all of your devices will be called.")]
        public string PhoneNumber { get; set; }

        [DataMember]
        [DataType("ComboBox")]
        [Display(Name = "Access Control Profile")]
        public Dictionary<string, string> AccessProfileIds { get; set; }

        /// <summary>
        /// It has no DataMember, so it is not part of the serialized contract; only its Display and
        /// DataType attributes carry meaning.
        /// </summary>
        [Display(Name = "", ShortName = "View access profiles", Prompt = "/PreferencesBar/Index?submenu=ACL")]
        [DataType("Link")]
        public string ViewAccessProfileId { get; set; }

        [Group(name: "User contact details", description: "Please specify the contact details of this user.")]
        [DataMember]
        [DataType("AddressbookEntry")]
        [Page("Contact Details")]
        public AddressbookEntry UserContactDetails { get; set; }

        [DataMember]
        [ScaffoldColumn(true)]
        public string ImageFileName { get; set; }

        [ScaffoldColumn(true)]
        [DataMember]
        public List<string> Devices { get; set; }

        [ScaffoldColumn(true)]
        public string AccessProfileId { get; set; }

        [ScaffoldColumn(true)]
        public bool Enabled { get; set; }

        [ScaffoldColumn(true)]
        public ConfigHeader Header { get; set; }

        /// <summary>
        /// The collections and the contact entry start empty rather than null, so entries can be
        /// added directly without null checks, and a new user starts enabled.
        /// </summary>
        public UserConfigModel()
        {
            Devices = new List<string>();
            Enabled = true;
            AccessProfileIds = new Dictionary<string, string>();
            UserContactDetails = new AddressbookEntry();
        }
    }
}
