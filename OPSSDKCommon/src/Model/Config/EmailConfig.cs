using System;
using System.Collections.Generic;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Config
{
    /// <summary>
    /// A e-mail (SMTP) outside line as the clients see it: the plain-valued settings of the server's EmailConfig, which the
    /// server maps to and from this class by property name.
    /// </summary>
    [RemoteClass]
    public class EmailConfig : BaseConfig
    {
        public EmailConfig() { }

        public int NumberOfSentMessages { get; set; }
        public string ClientInfo { get; set; }
        public bool Enabled { get; set; }
    }
}
