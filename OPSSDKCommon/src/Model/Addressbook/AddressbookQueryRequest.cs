using System;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Addressbook
{
    /// <summary>
    /// A request for one contact (by Id) or for the contact count, and its answer.
    /// </summary>
    [RemoteClass]
    public class AddressbookQueryRequest : RequestModel
    {
        public AddressbookQueryRequest() { }

        public string Id { get; set; }
        public AddressbookEntry Entry { get; set; }
        public int EntryCount { get; set; }
    }
}
