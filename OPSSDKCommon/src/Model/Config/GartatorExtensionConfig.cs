using System;
using System.Collections.Generic;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Config
{
    /// <summary>
    /// A GartaTor extension as the clients see it: the plain-valued settings of the server's GartaTorExtensionConfig, which the
    /// server maps to and from this class by property name.
    /// </summary>
    [RemoteClass]
    public class GartatorExtensionConfig : BaseConfig
    {
        public GartatorExtensionConfig() { }

        public bool Enabled { get; set; }
        public string IncomingGartaTor { get; set; }
    }
}
