/*
 * Declares the enabled flag shared by configuration objects.
 */
using System.Runtime.Serialization;

namespace VeltaBex.Config
{
    public interface IBaseConfig
    {
        [DataMember]
        bool Enabled { get; set; }
    }
}
