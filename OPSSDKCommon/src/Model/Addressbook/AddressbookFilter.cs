using System;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Addressbook
{
    /// <summary>
    /// Contact search fields; General matches any field.
    /// </summary>
    [RemoteClass]
    public class AddressbookFilter : EventArgs
    {
        public AddressbookFilter() { }

        public string General { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Company { get; set; }
        public string Email { get; set; }
        public string Extra { get; set; }
        public string TelephoneNumber { get; set; }
        public string Address { get; set; }
    }
}
