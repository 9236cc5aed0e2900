/*
 * Declares the ID every entity configuration carries: required, at most 100 characters and marked
 * as a config field.
 */
using GarmeNia.Settings.Attributes;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace VeltaBex.Config
{
    public interface IBaseEntityConfig
    {
        [DataMember]
        [StringLength(100)]
        [Required]
        [ConfigField]
        string ID { get; set; }
    }
}
