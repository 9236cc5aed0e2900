using System;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Addressbook
{
    /// <summary>
    /// An addressbook contact.
    /// </summary>
    [RemoteClass]
    public class AddressbookEntry : EventArgs
    {
        public AddressbookEntry() { }

        public string Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Company { get; set; }
        public string Extra { get; set; }
        public string ProviderId { get; set; }
        public string ProviderName { get; set; }
        public string BusinessTel { get; set; }
        public string HomeTel { get; set; }
        public string OtherTel { get; set; }
        public string MobileTel { get; set; }
        public string Fax { get; set; }
        public string BusinessEmail { get; set; }
        public string HomeEmail { get; set; }
        public string OtherEmail { get; set; }
        public string BusinessAddress { get; set; }
        public string HomeAddress { get; set; }
        public string OtherAddress { get; set; }
    }
}
