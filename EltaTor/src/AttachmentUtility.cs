using System;
using System.Web;
using System.IO;

namespace EltaTor
{
    public static class AttachmentUtility
    {
        /// <summary>
        /// Evaluated when the type is first used, so that first use needs a current HTTP request.
        /// </summary>
        public static String AttachmentDirectory =
            HttpContext.Current.Server.MapPath(@"~/Content/Attachments");

        public static String GetVirtualPath(string fileName)
        {
            return string.Format(@"~/Content/Attachments/{0}", fileName);
        }

        /// <summary>
        /// Only the file name is kept; e.g. C:\site\Content\Attachments\a.pdf gives
        /// /Content/Attachments/a.pdf.
        /// </summary>
        public static String GetUrlPathFromPhysicalPath(string filePath)
        {
            string fileName = Path.GetFileName(filePath);
            return string.Format(@"/Content/Attachments/{0}", fileName);
        }

        public static String GetPhysicalPath(String fileName)
        {
            if (fileName == null) return null;
            string path = Path.Combine(AttachmentDirectory, fileName);
            if (!File.Exists(path)) return null;
            return path;
        }

        /// <summary>
        /// Null when the file is missing; otherwise the caller must dispose the read-only stream.
        /// </summary>
        public static Stream Open(string fileName)
        {
            string path = GetPhysicalPath(fileName);
            if (path == null) return null;
            return File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read);
        }
    }
}
