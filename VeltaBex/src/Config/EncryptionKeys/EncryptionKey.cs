/*
 * Named key record holding its value as an already encrypted string. Name and EncryptedKey are set
 * only by the three-argument constructor or by deserialization, while ID stays writable.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using GarmeNia.Settings.Attributes;

namespace VeltaBex.Config.EncryptionKeys {
    [ConfigClass]
    [DataContract]
    public class EncryptionKey : EventArgs, IBaseEntityConfig {
        [DataMember]
        public string ID { get; set; }

        [DataMember]
        public string Name { get; private set; }

        [DataMember]
        public string EncryptedKey { get; private set; }

        public EncryptionKey() { }

        public EncryptionKey(string id, string name, string key) {
            ID = id;
            Name = name;
            EncryptedKey = key;
        }
    }
}
