using System;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model
{
    /// <summary>
    /// Login request of a client: credentials and the API version it speaks.
    /// </summary>
    [RemoteClass]
    public class LoginInfo : EventArgs
    {
        public LoginInfo() { }

        public string Username { get; set; }
        public string Password { get; set; }
        public string Version { get; set; }
    }
}
