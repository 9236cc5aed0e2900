/*
 * Adds a user ID of at most 50 characters and a password to an extension configuration.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using GarmeNia.Settings.Attributes;

namespace VeltaBex.Config
{
    public interface IBaseUserExtensionConfig : IBaseExtensionConfig
    {
        [DataMember]
        [StringLength(50)]
        string UserID { get; set; }

        string Password { get; set; }
    }
}
