using System;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Addressbook
{
    /// <summary>
    /// The addressbook providers a client may see.
    /// </summary>
    [RemoteClass]
    public class AddressbookProviderRequest : EventArgs
    {
        public AddressbookProviderRequest() { }

        public List<AddressbookProvider> Providers { get; set; }
    }
}
