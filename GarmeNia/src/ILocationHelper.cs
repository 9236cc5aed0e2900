/*
 * Resolves the install, content and file-log locations, including a log file path for each logger.
 */
using System.ComponentModel.Composition;

namespace GarmeNia
{
    public interface ILocationHelper
    {
        string GetInstallDirecoryLocation();
        string GetContentDirectoryLocation();
        string GetFileLogDirectoryPath();
        string GetFileLogPath(string loggerName);
    }
}
