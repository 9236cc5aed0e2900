/*
 * Lists the kinds of addressbook provider, serialized by member name through the data-contract
 * attributes. Only SQL, LDAP and HTTP carry display metadata: a name, a description, an image path
 * in Prompt and a GroupName string. The other four members have none, so code that builds a choice
 * list from those attributes finds them only on these three.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace VeltaBex.Addressbook
{
    /// <summary>
    /// With a plain EnumMember and no Value, each member travels as its name, so renaming one
    /// changes the serialized form.
    /// </summary>
    [DataContract]
    public enum AddressbookProviderType
    {
        [EnumMember]
        Local,
        [EnumMember]
        API,
        [EnumMember]
        [Display(Name = "Database addressbook provider",
            Description = "The database addressbook provider enables you to merge your existing contact database with Ozeki Phone System XE in a few easy steps.",
            Prompt = "/DllResources/VelraVia/GUI/Content/database.png",
            GroupName = "SqlAddressbookProviderGenerator")]
        SQL,
        [EnumMember]
        [Display(Name = "LDAP addressbook provider",
            Description = "The LDAP addressbook provider gives you the option to attach an LDAP based contact information source to Ozeki Phone system XE. This provider can also be used to connect your <b>Active Directory</b> to Ozeki Phone System XE.",
            Prompt = "/DllResources/VelraVia/GUI/Content/database.png",
            GroupName = "LdapAddressbookProviderGenerator")]
        LDAP,
        [EnumMember]
        [Display(Name = "HTTP addressbook provider",
            Description = "The HTTP addressbook provider enables you to provide contact information in response to HTTP requests originating from Ozeki Phone System XE.",
            Prompt = "/DllResources/VelraVia/GUI/Content/database.png",
            GroupName = "HttpAddressbookProviderGenerator")]
        HTTP,
        [EnumMember]
        UserAddressbook,
        [EnumMember]
        NonEditable
    }
}
