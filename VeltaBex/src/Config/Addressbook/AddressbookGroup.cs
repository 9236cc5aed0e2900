/*
 * Named address book groups. Members are referenced by provider ID plus entry ID rather than
 * embedded. The constructor creates an empty Members list so a new group accepts members at once.
 */
using System.Runtime.Serialization;
using GarmeNia.DAO;
using GarmeNia.Settings.Attributes;
using GarmeNia.Util;

namespace VeltaBex.Config.Addressbook {
    [DataContract]
    public class AddressbookGroup : MongoDBEntity {
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public System.Collections.Generic.List<AddressbookGroupReference> Members { get; set; }

        public AddressbookGroup() { 
            Members = new System.Collections.Generic.List<AddressbookGroupReference>();
        }
    }

    [DataContract]
    public class AddressbookGroupReference {
        [DataMember]
        public string ProviderId { get; set; }
        [DataMember]
        public string EntryId { get; set; }

        public AddressbookGroupReference() { }
    }
}
