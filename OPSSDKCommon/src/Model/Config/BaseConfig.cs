using System;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Config
{
    /// <summary>
    /// Base of the configurations a client can query, add, modify and remove; the server maps
    /// each by property name to and from its own config of the same kind.
    /// </summary>
    [RemoteClass]
    public class BaseConfig : EventArgs
    {
        protected BaseConfig() { }

        public string ID { get; set; }
    }
}
