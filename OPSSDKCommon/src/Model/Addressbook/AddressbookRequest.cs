using System;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Addressbook
{
    /// <summary>
    /// A (paged) contact list request and its answer.
    /// </summary>
    [RemoteClass]
    public class AddressbookRequest : RequestModel
    {
        public AddressbookRequest() { }

        public string ProviderId { get; set; }
        public int PageNumber { get; set; }
        public int RowsPerPage { get; set; }
        public AddressbookFilter Filter { get; set; }
        public AddressbookEntries Entries { get; set; }
    }
}
