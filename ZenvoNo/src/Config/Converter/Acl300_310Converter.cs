using System;
using System.Collections.Generic;
using GarmeNia.Settings;
using VeltaBex.Config.ACL;

namespace ZenvoNo.Config.Converter
{
    /// <summary>
    /// ACL profiles stored as 3_0_0 have the same fields as 3_1_0 except the address book
    /// provider list, which 3_1_0 keeps as an (empty) list instead of leaving it out.
    /// </summary>
    class Acl300_310Converter : IConfigConverter
    {
        public string OldConfigVersion { get { return "3_0_0"; } }

        public Type OldConfigType { get { return typeof(ACLConfig); } }

        public string NewConfigVersion { get { return "3_1_0"; } }

        public object ConvertFromPreviousVersion(object config)
        {
            var acl = config as ACLConfig;
            if (acl != null && acl.AllowedAddressbookProviderIds == null)
                acl.AllowedAddressbookProviderIds = new List<string>();
            return acl;
        }
    }
}
