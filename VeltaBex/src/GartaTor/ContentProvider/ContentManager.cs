/*
 * Caches URL content on disk and serves local files from the static and voicemail folders.
 * GetContentFromUrl runs under a lock and has three outcomes: it joins a download already running
 * for the same URL, hands back a still-valid cached file through the callback, or starts an
 * asynchronous WebClient download. When a download finishes, DownloadFileCompleted sets an expiry
 * from Cache-Control, stores the metadata and fires every queued callback. An hourly timer drops
 * expired metadata and deletes any dynamic file that neither live metadata nor a running download
 * refers to. The constructor sets the static directory paths that ContentFileMetaData combines
 * with, so it must run before any metadata builds a path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Net;
using System.Timers;
using log4net;
using GarmeNia;
using GarmeNia.Concurrent;
using GarmeNia.ServiceLocator;

namespace VeltaBex.GartaTor.ContentProvider
{
    [Export(typeof(IContentManager))]
    internal class ContentManager : IContentManager
    {
        /// <summary>
        /// Default cache lifetime in seconds: 60*60*24 = 86400, one day, used when the response
        /// gives no max-age.
        /// </summary>
        private const int _dynamicDefaultExpireTime = 60*60*24; 
        
        private object _sync = new object();
        /// <summary>
        /// Shared by the request path, the completion handler and the cleanup timer, which uses it
        /// to skip files still being written.
        /// </summary>
        private ConcurrentList<PendingDownload> currentDownloads = new ConcurrentList<PendingDownload>();
        /// <summary>
        /// Static so ContentFileMetaData can build paths without a manager instance; every
        /// construction overwrites it.
        /// </summary>
        public static string DynamicContentDir;
        public static string StaticContentDir;
        private readonly string voiceMailDir;
        private ILog _logger = LogManager.GetLogger("DradaRia");
        private IContentMetaDataStore _metaDataStore;
        private System.Timers.Timer storageCleanupTimer;
        /// <summary>
        /// Byte ceiling on a URL's reported length; a value of 0 or less turns the check in
        /// DownloadFile off.
        /// </summary>
        private int _urlContentLimit;

        public ContentManager()
        {
            var locationHelper = ServiceLocator.GetService<ILocationHelper>();
            string baseDir = Path.Combine(locationHelper.GetInstallDirecoryLocation(), "ContentStorage");
            CreateDir(baseDir);
            StaticContentDir = Path.Combine(baseDir, "Static");
            CreateDir(StaticContentDir);
            DynamicContentDir = Path.Combine(baseDir, "Dynamic");
            CreateDir(DynamicContentDir);
            voiceMailDir = Path.Combine(locationHelper.GetInstallDirecoryLocation(), "Voicemails");
            _metaDataStore = ServiceLocator.GetService<IContentMetaDataStore>();
            // 1000*60*60 ms is one hour. The handler runs on a timer thread and does not take
            // _sync.
            storageCleanupTimer = new System.Timers.Timer(1000*60*60);
            storageCleanupTimer.Elapsed += (sender, e) =>
            {
                int storageCount= 0;
                int deletedFiles = 0;
                int removedMetaData = 0;
                var existingFiles = new List<string>();
                foreach (var metaData in _metaDataStore.GetAll())
                {
                    if (metaData.FileExpired())
                    {
                        // Its path is not added to existingFiles, so the directory sweep below
                        // deletes the expired file as well.
                        _metaDataStore.Remove(metaData);
                        removedMetaData ++;
                    }
                    else
                    {
                        existingFiles.Add(metaData.GetFullPath());
                    }
                }
                // These paths are the directory string joined with a file name, the same way
                // GetFullPath builds them, so the Contains test can compare them.
                var contentFiles = Directory.GetFiles(DynamicContentDir);
                foreach (var file in contentFiles)
                {
                    
                    if (!existingFiles.Contains(file))
                    {
                        // A file being downloaded has no metadata yet and would otherwise be
                        // deleted mid-write.
                        if (currentDownloads.All(d => d.ContentFile.GetFullPath() != file))
                        {
                            // A failed delete is ignored, and the file is tried again on the next
                            // hourly run.
                            try
                            {
                                storageCount++;
                                File.Delete(file);
                                deletedFiles ++;
                            }
                            catch (Exception ex)
                            {
                                
                            }
                        }
                    }
                    
                }
            };
            storageCleanupTimer.Start();
            // 10000000 bytes, about 10 MB.
            _urlContentLimit = 10000000;
        }

        private void CreateDir(string dir)
        {
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
        }
        
        public UrlContentResult GetContentFromUrl(string contentUrl, Action<ContentFileMetaData> completedAction)
        {
            lock (_sync)
            {
                // Requests are coalesced: a second caller for a URL already downloading is queued
                // on that download, not sent to a second request.
                var existingDownload = currentDownloads.FirstOrDefault(m => m.ContentFile.Url == contentUrl);
                if (existingDownload != null)
                {
                    existingDownload.AddAction(completedAction);
                    return UrlContentResult.Downloading;
                }
                
                var contentFileMetaData = _metaDataStore.Get(contentUrl);
                // Metadata whose file has vanished is discarded and the URL is downloaded again.
                if (contentFileMetaData == null || !contentFileMetaData.FileExists())
                {
                    if (contentFileMetaData != null)
                    {
                        _metaDataStore.Remove(contentFileMetaData);
                    }
                    return DownloadFile(contentUrl, completedAction);
                }
                if (contentFileMetaData.FileExpired())
                {
                    _metaDataStore.Remove(contentFileMetaData.Url);
                    // After the removal, the recursive call finds no metadata and reaches
                    // DownloadFile; lock is reentrant for the same thread, so this does not
                    // deadlock.
                    return GetContentFromUrl(contentUrl, completedAction);
                }
                // A cache hit invokes the callback synchronously on the caller's thread while the
                // lock is still held.
                CallCompletedHandlers(new List<Action<ContentFileMetaData>>() { completedAction }, contentFileMetaData);
                return UrlContentResult.CachedContent;
            }
        }

        public FileStream GetLocalContent(string file)
        {
            string fullPath;
            try
            {
                string baseDir = Path.GetFullPath(StaticContentDir);
                // GetFullPath resolves ".." segments so the containment check sees the real
                // target; a malformed name throws and yields null.
                fullPath = Path.GetFullPath(Path.Combine(baseDir, file));
                // Voicemail messages and greetings are played from the voicemail folder, as the file
                // commands move and delete them there.
                if (!IsInsideDirectory(baseDir, fullPath) && !IsInsideDirectory(Path.GetFullPath(voiceMailDir), fullPath))
                {
                    return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
            return OpenFile(fullPath);
        }

        private static bool IsInsideDirectory(string baseDir, string fullPath)
        {
            // The trailing separator stops a sibling folder from passing: with base "C:\x\Static",
            // "C:\x\Static2\a.wav" fails because the prefix is "C:\x\Static\".
            string prefix = baseDir.EndsWith(Path.DirectorySeparatorChar.ToString())
                ? baseDir
                : baseDir + Path.DirectorySeparatorChar;
            return fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase);
        }

        public int UrlContentLimit
        {
            get { return _urlContentLimit; }
        }

        private FileStream OpenFile(string file)
        {
            try
            {
                return File.OpenRead(file);
            }
            catch (Exception)
            {
                return null;
            }
        }

        private UrlContentResult DownloadFile(string contentUrl, Action<ContentFileMetaData> completedAction)
        {
            var webClient = new WebClient();
            PendingDownload pendingDownload = null;
            try
            {
                // This is a full GET whose stream is closed at once. A response without
                // Content-Length converts from null to 0 and passes the limit.
                long length = GetUrlContentLength(contentUrl);
               
                if (_urlContentLimit > 0 && length > _urlContentLimit)
                {
                    return UrlContentResult.FileTooLarge;
                }

                var fileMetaData = new ContentFileMetaData(contentUrl);
                // The id is a new GUID, so a leftover file here is unlikely, but any is removed
                // before the download writes to the path.
                if (File.Exists(fileMetaData.GetFullPath()))
                {
                    File.Delete(fileMetaData.GetFullPath());
                }
                webClient.DownloadFileCompleted += DownloadFileCompleted;
                pendingDownload = new PendingDownload(fileMetaData);
                pendingDownload.AddAction(completedAction);
                // Registered before the download starts, so concurrent requests join it and the
                // cleanup timer leaves its file alone.
                currentDownloads.Add(pendingDownload);
                // pendingDownload is the user state and comes back as e.UserState in
                // DownloadFileCompleted.
                webClient.DownloadFileAsync(new System.Uri(contentUrl), fileMetaData.GetFullPath(), pendingDownload);
                return UrlContentResult.Downloading;
            }
            catch (Exception ex)
            {
                // Failure before or while starting the download drops the entry; the callback is
                // not called and the caller only sees DownloadFailed.
                if (pendingDownload != null)
                {
                    currentDownloads.TryRemove(pendingDownload);
                }
                return UrlContentResult.DownloadFailed;
            }
        }

        private long GetUrlContentLength(string contentUrl)
        {
            var webClient = new WebClient();
            webClient.OpenRead(contentUrl).Close();
            long length = Convert.ToInt64(webClient.ResponseHeaders["Content-Length"]);
            return length;
        }

        private void DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            var pendingDownload = (PendingDownload) e.UserState;
            // Removed first, so later requests for this URL go to the metadata store instead of
            // joining a finished download.
            currentDownloads.TryRemove(pendingDownload);
            ContentFileMetaData fileMetaData = pendingDownload.ContentFile;
            if (e.Cancelled || e.Error != null)
            {
                // On error or cancellation every waiting callback receives null and no metadata is
                // stored.
                CallCompletedHandlers(pendingDownload.GetCompletedActions(), null);
                return;
            }
            // sender is the WebClient that ran this download, so its headers belong to this
            // response.
            SetCacheParams(fileMetaData, ((WebClient)sender).ResponseHeaders);
            _metaDataStore.Add(fileMetaData);
            CallCompletedHandlers(pendingDownload.GetCompletedActions(), fileMetaData);
        }

        private void CallCompletedHandlers(List<Action<ContentFileMetaData>> actions, ContentFileMetaData contentFile)
        {
            foreach (var action in actions)
            {
                action(contentFile);
            }
        }

        private void SetCacheParams(ContentFileMetaData metaData, WebHeaderCollection responseHeaders)
        {
            int maxAge = _dynamicDefaultExpireTime;
            bool noCacheFound=false;
            var cacheControlValues = responseHeaders.GetValues("Cache-Control");
            if (cacheControlValues != null)
            {
                foreach (var headerKey in cacheControlValues)
                {
                    if (headerKey.ToLowerInvariant() == "no-cache" || headerKey.ToLowerInvariant() == "no-store")
                    {
                        noCacheFound = true;
                    }
                    else if(headerKey.ToLowerInvariant().StartsWith("max-age"))
                    {
                        var keyVal = headerKey.ToLowerInvariant().Split('=');
                        if (keyVal.Length == 2)
                        {
                            // TryParse writes 0 on failure, so "max-age=abc" leaves an immediate
                            // expiry. "max-age=3600" splits into two parts and gives one hour.
                            Int32.TryParse(keyVal[1], out maxAge);  
                        }
                    }
                }
            }
            // no-cache or no-store wins over max-age in any order; an expiry of now makes the next
            // request download again.
            metaData.ExpireAt = noCacheFound ? DateTime.Now : DateTime.Now.Add(TimeSpan.FromSeconds(maxAge));
            
        }
    }
}
