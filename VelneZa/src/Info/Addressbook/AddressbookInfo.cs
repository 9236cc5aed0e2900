/*
 * Event arguments that pair a total record count with a list of address book entries.
 */
using System;
using System.Collections.Generic;
using VeltaBex.Config.Addressbook;

namespace VelneZa.Info.Addressbook
{
    class AddressbookInfo : EventArgs
    {
        public int TotalRecords { get; private set; }

        public List<AddressbookEntry> Entries { get; private set; }

        public AddressbookInfo(int totalRecords, IEnumerable<AddressbookEntry> entries)
        {
            TotalRecords = totalRecords;
            // Builds a new list from the sequence, so a null sequence throws
            // ArgumentNullException.
            Entries = new List<AddressbookEntry>(entries);
        }
    }
}
