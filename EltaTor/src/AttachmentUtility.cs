using System;
using System.Web;
using System.IO;

namespace EltaTor
{
    public static class AttachmentUtility
    {
        public static String AttachmentDirectory =
            HttpContext.Current.Server.MapPath(@"~/Content/Attachments");

        public static String GetVirtualPath(string fileName)
        {
            return string.Format(@"~/Content/Attachments/{0}", fileName);
        }

        public static String GetUrlPathFromPsychicalPath(string filePath)
        {
            string fileName = Path.GetFileName(filePath);
            return string.Format(@"/Content/Attachments/{0}", fileName);
        }

        public static String GetPsychicalPath(String fileName)
        {
            if (fileName == null) return null;
            string path = Path.Combine(AttachmentDirectory, fileName);
            if (!File.Exists(path)) return null;
            return path;
        }

        public static Stream Open(string fileName)
        {
            string path = GetPsychicalPath(fileName);
            if (path == null) return null;
            FileStream fs = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read);
            return fs;
        }
    }
}
