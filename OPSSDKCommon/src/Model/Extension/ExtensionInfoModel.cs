using System;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Extension
{
    /// <summary>
    /// The extensions of the PBX.
    /// </summary>
    [RemoteClass]
    public class ExtensionInfoModel : EventArgs
    {
        private ExtensionInfoModel() { }

        public ExtensionInfoModel(List<ExtensionInfo> extensions)
        {
            Extensions = extensions;
        }

        public List<ExtensionInfo> Extensions { get; set; }
    }
}
