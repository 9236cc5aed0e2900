using System;

namespace GarmeNia.Util.PacketLog
{
    /// <summary>
    /// Raised by a filter when it stops writing a file: the file name and the call's master
    /// session id.
    /// </summary>
    public class PacketFilterResult : EventArgs
    {
        public PacketFilterResult(string fileName, string masterSessionId)
        {
            FileName = fileName;
            MasterSessionId = masterSessionId;
        }

        public string FileName { get; private set; }

        public string MasterSessionId { get; private set; }
    }
}
