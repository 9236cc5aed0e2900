/*
 * Lists how the mail connection authenticates: none, a plain password or an encrypted password,
 * each with its display name.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace VeltaBex.Config.Email
{
    [DataContract]
    public enum AuthenticationType
    {
        [EnumMember]
        [Display(Name = "No authentication")]
        NoAuthentication,
        [EnumMember]
        [Display(Name = "Plain password")]
        PlainPassword,
        [EnumMember]
        [Display(Name = "Encrypted password")]
        EncryptedPassword
    }
}
