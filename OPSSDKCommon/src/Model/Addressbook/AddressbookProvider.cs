using System;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Addressbook
{
    /// <summary>
    /// An addressbook provider.
    /// </summary>
    [RemoteClass]
    public class AddressbookProvider : EventArgs
    {
        private AddressbookProvider() { }

        public AddressbookProvider(string id, string name, string type)
        {
            Id = id;
            Name = name;
            Type = type;
        }

        public string Id { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
    }
}
