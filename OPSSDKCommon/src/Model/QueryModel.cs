using System;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model
{
    /// <summary>
    /// Configuration query: the config type name asked for and the configs found.
    /// </summary>
    [RemoteClass]
    public class QueryModel : EventArgs
    {
        public QueryModel() { }

        public string Type { get; set; }
        public List<Config.BaseConfig> Result { get; set; }
    }
}
