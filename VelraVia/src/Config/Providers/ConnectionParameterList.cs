/*
 * Defines a serializable key/value pair used as one connection setting, plus list extensions that
 * find a pair by exact key. Both lookups scan the list in order. With duplicate keys, Get returns
 * the first match, and it returns null when nothing matches.
 */
using System.Linq;
using System.Runtime.Serialization;
using System.Collections.Generic;
using GarmeNia.Settings.Attributes;

namespace VelraVia.Config.Providers
{
    [ConfigClass]
    [DataContract(Name = "ConnectionParameter")]
    public class ConnectionParameter
    {
        [DataMember]
        public string Key { get; set; }

        [DataMember]
        public string Value { get; set; }

        public ConnectionParameter()
        {
        }

        public ConnectionParameter(string key, string value)
        {
            Key = key;
            Value = value;
        }
    }

    internal static class ConnectionParameterExtension
    {
        public static bool Contains(this List<ConnectionParameter> parameters, string key)
        {
            // Keys compare ordinally and case-sensitively, and a null key matches entries whose
            // Key is null.
            return parameters.Any(param => param.Key == key);
        }

        public static ConnectionParameter Get(this List<ConnectionParameter> parameters, string key)
        {
            return parameters.FirstOrDefault(param => param.Key == key);
        }
    }
}
