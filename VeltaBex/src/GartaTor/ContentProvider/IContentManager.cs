using System;

namespace VeltaBex.GartaTor.ContentProvider
{
    /// <summary>
    /// Downloads remote content into a local cache and serves the cached files.
    /// </summary>
    public interface IContentManager
    {
        /// <summary>
        /// Sends a request to download a given file over http.
        /// </summary>
        /// <param name="contentUrl"></param>
        /// <param name="completedAction">Action to execute when the file downloaded. The action will be called from the content-thread.</param>
        /// <returns></returns>
        UrlContentResult GetContentFromUrl(string contentUrl, Action<ContentFileMetaData> completedAction);

        /// <summary>
        /// Gets the file reader for a locally stored file-
        /// If the local file is being downloaded (UrlContent were called for the Url of the file), null will be returned.
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        System.IO.FileStream GetLocalContent(string file);

        /// <summary>
        /// Gets the file size upper limit
        /// </summary>
        int UrlContentLimit { get; }
    }

    /// <summary>
    /// CachedContent means the file is already local and can be read at once.
    /// </summary>
    public enum UrlContentResult
    {
        CachedContent,
        Downloading,
        DownloadFailed,
        FileTooLarge
    }
}
