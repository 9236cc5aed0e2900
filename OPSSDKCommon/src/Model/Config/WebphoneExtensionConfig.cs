using System;
using System.Collections.Generic;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Config
{
    /// <summary>
    /// A webphone extension as the clients see it: the plain-valued settings of the server's WebphoneExtensionConfig, which the
    /// server maps to and from this class by property name.
    /// </summary>
    [RemoteClass]
    public class WebphoneExtensionConfig : BaseConfig
    {
        public WebphoneExtensionConfig() { }

        public string Password { get; set; }
        public bool RequireLogin { get; set; }
        public string UserID { get; set; }
        public bool Enabled { get; set; }
        public string LastIPAddress { get; set; }
    }
}
