/*
 * Pairs a row count with a list of ExtensionInfo entries for data-contract transfer; the private
 * parameterless constructor leaves both unset, so only the public constructor fills them.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using VeltaBex.GUI.Extension;

namespace VeltaBex.GUI.Extension
{
    [DataContract]
    public class ExtensionInfoResult
    {
        [DataMember]
        public int RowCount;

        [DataMember]
        public List<ExtensionInfo> PageExtensionInfos;

        private ExtensionInfoResult()
        { }

        public ExtensionInfoResult(int rowCount, List<ExtensionInfo> pageExtensionInfos)
        {
            RowCount = rowCount;
            PageExtensionInfos = pageExtensionInfos;
        }
    }
}
