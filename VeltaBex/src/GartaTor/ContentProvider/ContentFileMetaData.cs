/*
 * Describes one cached download: its source URL, a random id that names the file inside
 * ContentManager.DynamicContentDir, and an expiry time. The three attributed properties are the
 * persisted state, and the helpers resolve, open or test the file through that id.
 */
using System;
using System.IO;
using GarmeNia.Settings.Attributes;

namespace VeltaBex.GartaTor.ContentProvider
{
    public class ContentFileMetaData : EventArgs
    {
        public ContentFileMetaData()
        {
        }

        public ContentFileMetaData(string url)
        {
            Url = url;
            // Format "N" gives 32 hex digits without dashes, so each new instance names a fresh
            // file even when the URL was downloaded before.
            Id = Guid.NewGuid().ToString("N");
        }

        [ConfigField]
        public string Url { get; private set; }

        [ConfigField]
        public string Id { get; private set; }

        [ConfigField]
        public DateTime ExpireAt { get; set; }

        public bool FileExists()
        {
            return File.Exists(Path.Combine(ContentManager.DynamicContentDir, Id));
        }

        public string GetFullPath()
        {
            return Path.Combine(ContentManager.DynamicContentDir, Id);
        }

        public FileStream GetStream()
        {
            try
            {
                return File.OpenRead(GetFullPath());
            }
            catch (Exception)
            {
                // Any failure to open, such as a missing or locked file, comes back as null
                // instead of an exception.
                return null;
            }
        }

        public bool FileExpired()
        {
            return ExpireAt < DateTime.Now;
        }
    }
}
