using System;
using System.Collections.Generic;
using GarmeNia.Settings;
using VeltaBex.GUI.User;

namespace ZenvoNo.Config.Converter
{
    /// <summary>
    /// Users stored as 3_0_0 lack the device list and contact details that 3_1_0 users always
    /// carry; both are filled in empty.
    /// </summary>
    class User300_310Converter : IConfigConverter
    {
        public string OldConfigVersion { get { return "3_0_0"; } }

        public Type OldConfigType { get { return typeof(UserConfig); } }

        public string NewConfigVersion { get { return "3_1_0"; } }

        public object ConvertFromPreviousVersion(object config)
        {
            var user = config as UserConfig;
            if (user == null)
                return null;

            if (user.Devices == null)
                user.Devices = new List<string>();
            if (user.ContactDetails == null)
                user.ContactDetails = new VeltaBex.Config.Addressbook.AddressbookEntry();
            return user;
        }
    }
}
