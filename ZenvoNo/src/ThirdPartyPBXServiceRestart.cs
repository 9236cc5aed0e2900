using System.Linq;
using GarmeNia;
using GarmeNia.ServiceLocator;
using log4net;

namespace ZenvoNo
{
    /// <summary>
    /// Restarts the PBX module (the ZenvoNo core service) through its own Stop and Start, as
    /// the host would.
    /// </summary>
    internal static class ThirdPartyPBXServiceRestart
    {
        public static void RestartPBX()
        {
            var pbxService = ServiceLocator.GetServices<ICoreService>().OfType<global::ZenvoNo.ZenvoNo>().FirstOrDefault();
            if (pbxService == null)
            {
                LogManager.GetLogger("ZenvoNo.PBXService").Warn("PBX restart requested, but the PBX module is not loaded");
                return;
            }

            pbxService.Stop();
            pbxService.Start();
        }
    }
}
