using System;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Config
{
    /// <summary>
    /// Add, modify or remove one configuration, and whether it succeeded.
    /// </summary>
    [RemoteClass]
    public class SetConfigurationInfo : EventArgs
    {
        public SetConfigurationInfo() { }

        public ConfigurationAction Action { get; set; }
        public BaseConfig Config { get; set; }
        public bool Result { get; set; }
    }
}
