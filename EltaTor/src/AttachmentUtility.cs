using System;
using System.Web;
using System.IO;

namespace EltaTor
{
    public static class AttachmentUtility
    {
        /// <summary>
        /// The service stores attachments in the Content folder of the install, two levels above the
        /// site folder (Plugins/GUI), not in the site's own Content folder.
        /// </summary>
        public static String AttachmentDirectory =
            Path.Combine(Directory.GetParent(HttpContext.Current.Server.MapPath("~/")).Parent.Parent.FullName, "Content", "Attachments");

        public static String GetVirtualPath(string fileName)
        {
            return string.Format(@"~/Content/Attachments/{0}", fileName);
        }

        public static String GetUrlPathFromPhysicalPath(string filePath)
        {
            string fileName = Path.GetFileName(filePath);
            return string.Format(@"/Content/Attachments/{0}", fileName);
        }

        public static String GetPhysicalPath(String fileName)
        {
            if (fileName == null) return null;
            // Only the file's own name is looked up, so the path stays inside the attachment folder.
            string path = Path.Combine(AttachmentDirectory, Path.GetFileName(fileName));
            if (!File.Exists(path)) return null;
            return path;
        }

        public static Stream Open(string fileName)
        {
            string path = GetPhysicalPath(fileName);
            if (path == null) return null;
            return File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read);
        }
    }
}
