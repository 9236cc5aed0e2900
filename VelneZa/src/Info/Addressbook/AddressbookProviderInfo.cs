/*
 * Event arguments wrapping a list of provider descriptions from VeltaBex.Addressbook.
 */
using System;
using System.Collections.Generic;

namespace VelneZa.Info.Addressbook
{
    class AddressbookProviderInfo :EventArgs
    {
        public List<VeltaBex.Addressbook.AddressbookProviderInfo> Providers { get; private set; }
        /// <summary>
        /// Leaves Providers null.
        /// </summary>
        public AddressbookProviderInfo()
        {
            
        }
        public AddressbookProviderInfo(List<VeltaBex.Addressbook.AddressbookProviderInfo> providers)
        {
            // Stores the caller's list itself rather than a copy.
            Providers = providers;
        }
    }
}
