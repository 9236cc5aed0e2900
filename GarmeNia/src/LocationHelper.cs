using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using log4net;
using log4net.Appender;
using GarmeNia.Util.Log;

namespace GarmeNia
{
    /// <summary>
    /// Folders of the install: the program's own folder, Content beside it, Logs/System for the
    /// file logs.
    /// </summary>
    [Export(typeof(ILocationHelper))]
    public class LocationHelper : ILocationHelper
    {
        public static string InstallDirectory
        {
            get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar); }
        }

        public string GetInstallDirecoryLocation()
        {
            return InstallDirectory;
        }

        public string GetContentDirectoryLocation()
        {
            return Path.Combine(InstallDirectory, "Content");
        }

        public string GetFileLogDirectoryPath()
        {
            return Path.GetDirectoryName(LogPathHelper.GetSystemLogPath("log"));
        }

        /// <summary>
        /// The file the logger's (or its nearest parent's) file appender writes, null if none.
        /// </summary>
        public string GetFileLogPath(string loggerName)
        {
            for (var logger = LogManager.GetLogger(loggerName).Logger as log4net.Repository.Hierarchy.Logger; logger != null; logger = logger.Parent)
            {
                var appender = logger.Appenders.OfType<FileAppender>().FirstOrDefault();
                if (appender != null)
                    return appender.File;
            }
            return null;
        }
    }
}
