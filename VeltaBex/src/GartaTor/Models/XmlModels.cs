/*
 * XML-serialisable response models that extend CommandResult with address book data, both using
 * "Response" as the root element. The parameterless constructors serve XmlSerializer; the others
 * set ResponseCodes.Ok.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using VeltaBex.Addressbook;
using VeltaBex.Config.Addressbook;

namespace VeltaBex.GartaTor.Models
{
    [XmlRoot("Response")]
    public class AddressbookModel : CommandResult
    {
        public int TotalRecords;
        /// <summary>
        /// Serialised as an AddressbookEntries element holding one Entry element per item;
        /// TotalRecords is set separately from the entry count.
        /// </summary>
        [XmlArray("AddressbookEntries")]
        [XmlArrayItem("Entry")]
        public List<AddressbookEntry> Entries;

        public AddressbookModel() : base() { }

        public AddressbookModel(List<AddressbookEntry> entries, int totalRecords) : base(ResponseCodes.Ok)
        {
            TotalRecords = totalRecords;
            Entries = entries;
        }
    }

    [XmlRoot("Response")]
    public class AddressbookProvidersModel : CommandResult
    {
        [XmlArray("Providers")]
        [XmlArrayItem("Provider")]
        public List<AddressbookProviderInfo> Providers;

        public AddressbookProvidersModel() : base() { }

        public AddressbookProvidersModel(IEnumerable<AddressbookProviderInfo> providers) : base(ResponseCodes.Ok) 
        {
            // The List constructor copies the sequence, so later changes to the source do not
            // affect the model; a null providers argument throws ArgumentNullException.
            Providers = new List<AddressbookProviderInfo>(providers);
        }
    }
}
