using System;

namespace CyraLia.Util
{
    /// <summary>
    /// Name of the operating system, sent with an activation request.
    /// </summary>
    public static class OSInfo
    {
        public static string Name
        {
            get { return Environment.OSVersion.VersionString; }
        }
    }
}
