using System.ComponentModel.DataAnnotations;
using VeltaBex.GUI.ConfigGenerator;
using EltaTor.ConfigGenerator.Attributes;

namespace VelraVia.GUI.Models
{
    /// <summary>
    /// Form model of an LDAP addressbook provider; the controller stores the values as the
    /// provider's parameters (server, user, pass, mapping, schema, searchdn, secure_auth).
    /// </summary>
    class LdapAddressbookConfigGeneratorModel : IConfigModel
    {
        [ScaffoldColumn(true)]
        public ConfigHeader Header { get; set; }

        [ScaffoldColumn(true)]
        public string ID { get; set; }

        [Required]
        [Display(Name = "Provider name")]
        [Group("LDAP addressbook provider")]
        public string Name { get; set; }

        [Required]
        [Display(Name = "LDAP server")]
        public string LdapServer { get; set; }

        [Display(Name = "User DN")]
        public string UserDn { get; set; }

        [DataType(DataType.Password)]
        [Display(Name = "Password")]
        public string Password { get; set; }

        [Display(Name = "Secure authentication")]
        public bool SecureAuth { get; set; }

        [Required]
        [Display(Name = "Search DN")]
        public string SearchDn { get; set; }

        [Display(Name = "Schema classes")]
        public string SchemaClasses { get; set; }

        [Display(Name = "Property mapping")]
        public string PropertyMapping { get; set; }
    }
}
