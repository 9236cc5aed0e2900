using System;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Addressbook
{
    /// <summary>
    /// A page of contacts and the number of all matching contacts.
    /// </summary>
    [RemoteClass]
    public class AddressbookEntries : EventArgs
    {
        private AddressbookEntries() { }

        public AddressbookEntries(int totalRecords, IEnumerable<AddressbookEntry> entries)
        {
            TotalRecords = totalRecords;
            Entries = entries.ToList();
        }

        public int TotalRecords { get; set; }
        public List<AddressbookEntry> Entries { get; set; }
    }
}
