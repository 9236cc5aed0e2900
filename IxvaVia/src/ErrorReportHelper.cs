/*
 * Derives the archive file name and path for a report id under the install directory's ErrorReport
 * folder.
 */
namespace IxvaVia
{
    using System;
    using System.IO;
    using System.Linq;

    using GarmeNia;
    using GarmeNia.ServiceLocator;
    using GarmeNia.Util;

    public class ErrorReportHelper
    {
        public static string GetFileNameById(string id)
        {
            var ipAddress = IPAddressInfo.GetIpAddress();

            string ipString = ipAddress == null
                                  ? "na"
                                  : string.Join("", ipAddress.Split('.').Select(octet => int.Parse(octet).ToString("X2")));

            // The format arguments are reordered, giving prefix_{ip}_{id}_{yyyy-MM-dd_HH}.dat, so
            // the name changes every hour and whenever the address changes.
            return string.Format("OzekiXe_{1}_{2}_{0}.dat", DateTime.Now.ToString("yyyy-MM-dd_HH"), ipString, id);
        }

        public static string GetFilePathById(string id)
        {
            var service = ServiceLocator.GetService<ILocationHelper>();
            var folder = Path.Combine(service.GetInstallDirecoryLocation(), "ErrorReport");
            var filePath = Path.Combine(folder, GetFileNameById(id));
            // An id containing path separators or ".." could move the file outside the folder;
            // that is rejected with ArgumentException.
            if (!IsDirectChild(filePath, folder))
            {
                throw new ArgumentException("Invalid report id.", "id");
            }
            return filePath;
        }

        private static bool IsDirectChild(string path, string folder)
        {
            var parent = Path.GetDirectoryName(Path.GetFullPath(path));
            var fullFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            return string.Equals(parent, fullFolder, StringComparison.OrdinalIgnoreCase);
        }
    }
}
