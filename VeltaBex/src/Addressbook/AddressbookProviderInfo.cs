/*
 * A data-contract summary of an address book provider carrying only its id, name and type, as
 * returned to the GUI by AddressbookGUIService.
 */
using System;
using System.Runtime.Serialization;

namespace VeltaBex.Addressbook
{
    [DataContract]
    public class AddressbookProviderInfo
    {
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public AddressbookProviderType Type { get; set; }

        /// <summary>
        /// Leaves every property at its default.
        /// </summary>
        public AddressbookProviderInfo()
        {
            
        }

        public AddressbookProviderInfo(string id, string name, AddressbookProviderType type)
        {
            this.Id = id;
            this.Name = name;
            this.Type = type;
        }
    }
}
