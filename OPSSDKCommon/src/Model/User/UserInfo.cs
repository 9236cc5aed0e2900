using System;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.User
{
    /// <summary>
    /// A user of the PBX.
    /// </summary>
    [RemoteClass]
    public class UserInfo : EventArgs
    {
        private UserInfo() { }

        public UserInfo(string username, string phoneNumber, string voiceMail, bool enabled)
        {
            Username = username;
            PhoneNumber = phoneNumber;
            VoiceMail = voiceMail;
            Enabled = enabled;
            Devices = new List<string>();
            ContactDetails = new Addressbook.AddressbookEntry();
        }

        public string Username { get; set; }
        public string PhoneNumber { get; set; }
        public string VoiceMail { get; set; }
        public bool Enabled { get; set; }
        public List<string> Devices { get; set; }
        public Addressbook.AddressbookEntry ContactDetails { get; set; }
    }
}
