/*
 * One page of addressbook entries plus the server's total count. XmlSerializer reads it from an
 * AddressbookResult root with AddressbookEntry items inside AddressbookEntries, and JSON bodies
 * are read into the same type.
 */
using System.Collections.Generic;
using VeltaBex.Config.Addressbook;

namespace VelraVia.Providers.HTTP
{
    [System.Serializable]
    [System.Xml.Serialization.XmlRoot("AddressbookResult")]
    public class HttpAddressbookResult
    {
        public int TotalRecords { get; set; }

        [System.Xml.Serialization.XmlArray("AddressbookEntries"),
         System.Xml.Serialization.XmlArrayItem("AddressbookEntry")]
        public List<AddressbookEntry> Entries { get; set; }

        public HttpAddressbookResult()
        {
            Entries = new List<AddressbookEntry>();
        }
    }
}
