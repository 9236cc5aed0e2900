/*
 * Holds one addressbook provider's settings for data-contract serialization: an identifier, a
 * display name, a provider type and a list of connection parameters. Every constructor runs
 * through the id overload. A missing id therefore becomes a fresh GUID string, and Parameters
 * always starts as an empty list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using VeltaBex.Config;
using VeltaBex.Addressbook;
using GarmeNia.Settings.Attributes;

namespace VelraVia.Config.Providers
{
    [ConfigClass]
    [DataContract]
    public class ProviderConfig : EventArgs, IBaseEntityConfig
    {
        [DataMember]
        public string ID { get; set; }

        [DataMember]
        public string Name { get; private set; }

        [DataMember]
        public AddressbookProviderType Type { get; set; }

        [DataMember]
        public List<ConnectionParameter> Parameters { get; private set; }

        public ProviderConfig() : this(null)
        {
        }

        public ProviderConfig(string id = null)
        {
            ID = id ?? Guid.NewGuid().ToString();
            Parameters = new List<ConnectionParameter>();
        }

        public ProviderConfig(string name, AddressbookProviderType type, string id = null)
            : this(id)
        {
            // Name and Parameters have private setters, so outside the constructors they change
            // only through deserialization or list mutation.
            this.Name = name;
            this.Type = type;
        }
    }
}
