/*
 * Lists the mail connection's encryption: none, SSL/TLS or Start TLS; None has no display name.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace VeltaBex.Config.Email
{
    [DataContract]
    public enum SSLType
    {
        [EnumMember]
        None,
        [EnumMember]
        [Display(Name = "SSL/TLS")]
        SslTls,
        [EnumMember]
        [Display(Name = "Start TLS")]
        StartTls
    }
}
