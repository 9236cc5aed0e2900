using System;
using System.IO;

namespace GarmeNia.Util.Log
{
    /// <summary>
    /// Log folders of the install: Logs/System and Logs/Packet beside the program.
    /// </summary>
    public static class LogPathHelper
    {
        public static string GetSystemLogPath(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs", "System", name + ".log");
        }

        public static string GetPacketLogPath()
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs", "Packet");
        }
    }
}
