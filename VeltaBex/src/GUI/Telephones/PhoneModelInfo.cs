using System.Runtime.Serialization;
using GarmeNia.Settings.Attributes;

namespace VeltaBex.GUI.Telephones
{
    /// <summary>
    /// The model (brand) of a desk phone and the port of its configuration web page.
    /// </summary>
    [DataContract()]
    [ConfigClass()]
    public class PhoneModelInfo
    {
        [DataMember()]
        [ConfigField()]
        public string Brand { get; private set; }

        [DataMember()]
        [ConfigField()]
        public int DefaultConfigPort { get; private set; }

        public PhoneModelInfo(string brand, int defaultConfigPort)
        {
            Brand = brand;
            DefaultConfigPort = defaultConfigPort;
        }
    }
}
