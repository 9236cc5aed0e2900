/*
 * Answers GUI queries about per-call packet captures stored on disk, each in a subfolder named
 * after the call's master session id under one packet log directory. Both public methods map the
 * id to a folder through GetSessionDirectoryPath, which rejects any path that resolves outside
 * that directory. Both turn any exception into a null or false result. IsPacketLogAvailable also
 * asks the call manager, so a call still in progress reports no log.
 */
using System;
using System.Linq;
using GarmeNia.WCF;
using GarmeNia;
using System.IO;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.PBX.Session;
using GarmeNia.Util.PacketLog;
using GarmeNia.Util.Log;
using GarmeNia.ServiceLocator;

namespace ZenvoNo.GUI.Log
{
    [WCFService(typeof(PacketGUIService), typeof(IPacketGUIService))]
    public class PacketGUIService : IPacketGUIService
    {
        private ILocationHelper locationHelper;
        private ICallManager callManager;
        private string packetLogPath;

        /// <summary>
        /// Both services are resolved from the locator when this service is constructed, so they
        /// must already be registered; the base path joins the install directory with the relative
        /// packet log path.
        /// </summary>
        public PacketGUIService()
        {
            locationHelper = ServiceLocator.GetService<ILocationHelper>();
            callManager = ServiceLocator.GetService<ICallManager>();
            this.packetLogPath = Path.Combine(locationHelper.GetInstallDirecoryLocation(), LogPathHelper.GetPacketLogPath());
        }

        public string GetCallPacketLogDirectory(string masterSessionId)
        {
            if (masterSessionId == null)
            {
                return null;
            }

            try
            {
                string sessionDirectory = this.GetSessionDirectoryPath(masterSessionId);
                if (sessionDirectory == null)
                {
                    return null;
                }

                DirectoryInfo directoryInfo = new DirectoryInfo(sessionDirectory);
                if (!directoryInfo.Exists)
                {
                    return null;
                }

                var files = directoryInfo.GetFileSystemInfos();
                // An existing but empty session folder counts as having no log, so callers get
                // null rather than a path with nothing in it.
                return files.Any() ? directoryInfo.FullName : null;
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// A null id is not checked up front here; Path.Combine throws on it, and the catch turns
        /// that into false.
        /// </summary>
        public bool IsPacketLogAvailable(string masterSessionId)
        {
            try
            {
                string sessionDirectory = this.GetSessionDirectoryPath(masterSessionId);
                if (sessionDirectory == null)
                {
                    return false;
                }

                DirectoryInfo directoryInfo = new DirectoryInfo(sessionDirectory);
                if (!directoryInfo.Exists)
                {
                    return false;
                }

                // While any active session still carries this master session id, the log is
                // reported as unavailable.
                var activeSessions = this.callManager.ActiveSessions.Where(session => session.MasterSessionID == masterSessionId);
                if (activeSessions.Any())
                {
                    return false;
                }

                return true;
            }
            catch
            {
            }

            return false;
        }

        private string GetSessionDirectoryPath(string masterSessionId)
        {
            string basePath = Path.GetFullPath(this.packetLogPath);
            // Example: base C:\Logs\Packets gives prefix C:\Logs\Packets\; id abc resolves to
            // C:\Logs\Packets\abc and is returned, while ..\other resolves to C:\Logs\other and
            // yields null. The trailing separator also keeps a sibling such as C:\Logs\Packets2
            // from matching.
            string prefix = basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? basePath : basePath + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(Path.Combine(basePath, masterSessionId));
            return fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) ? fullPath : null;
        }
    }
}
