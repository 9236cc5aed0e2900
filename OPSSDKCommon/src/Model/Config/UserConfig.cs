using System;
using System.Collections.Generic;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Config
{
    /// <summary>
    /// A user as the clients see it: the plain-valued settings of the server's UserConfig, which the
    /// server maps to and from this class by property name.
    /// </summary>
    [RemoteClass]
    public class UserConfig : BaseConfig
    {
        public UserConfig() { }

        public string Username { get; set; }
        public string Password { get; set; }
        public string PhoneNumber { get; set; }
        public List<string> Devices { get; set; }
        public string VoiceMail { get; set; }
        public string PINCode { get; set; }
        public string AccessProfileId { get; set; }
        public bool Enabled { get; set; }
    }
}
