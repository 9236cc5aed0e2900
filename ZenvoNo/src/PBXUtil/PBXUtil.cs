using GarmeNia.License;
using GarmeNia.ServiceLocator;
using log4net;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.CallManager;

namespace PBXUtil
{
    /// <summary>
    /// Set as the engine's call filter by InitPBX; Init runs once when the PBX module is built.
    /// A new call is refused once the active calls reach the licence's MaxConcurrentCall.
    /// </summary>
    public class PBXUtil : ICallFilter
    {
        private static readonly object sync = new object();
        private static readonly ILog logger = LogManager.GetLogger("ZenvoNo.PBXUtil");

        public static bool Initialized { get; private set; }

        public static void Init()
        {
            lock (sync)
            {
                if (Initialized)
                    return;

                Initialized = true;
                logger.Debug("PBX utilities initialized");
            }
        }

        public bool IsCallAllowed(IBaseCall call, int activeSessionCount)
        {
            int maxConcurrentCall = ServiceLocator.GetService<ILicenseManager>().Legitimacy.MaxConcurrentCall;
            if (maxConcurrentCall < 0 || activeSessionCount < maxConcurrentCall)
                return true;

            logger.WarnFormat("Call {0} to {1} refused: {2} calls are in progress and the licence allows {3} at once",
                call.CallID, call.DialInfo.Dialed, activeSessionCount, maxConcurrentCall);
            return false;
        }
    }
}
