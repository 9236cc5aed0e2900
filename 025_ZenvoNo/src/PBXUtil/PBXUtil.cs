using log4net;
using Ozeki.VoIP.PBX.CallManager;

namespace PBXUtil
{
    /// <summary>
    /// Set as the engine's call filter by InitPBX; Init runs once when the PBX module is built.
    /// </summary>
    public class PBXUtil : ICallFilter
    {
        private static readonly object sync = new object();

        public static bool Initialized { get; private set; }

        public static void Init()
        {
            lock (sync)
            {
                if (Initialized)
                    return;

                Initialized = true;
                LogManager.GetLogger("ZenvoNo.PBXUtil").Debug("PBX utilities initialized");
            }
        }
    }
}
