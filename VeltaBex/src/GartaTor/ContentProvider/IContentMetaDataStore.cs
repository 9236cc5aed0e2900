using GarmeNia.Settings;

namespace VeltaBex.GartaTor.ContentProvider
{
    /// <summary>
    /// Store of the metadata of downloaded content files, keyed by URL.
    /// </summary>
    public interface IContentMetaDataStore : IBaseCollectionConfigStore<ContentFileMetaData>
    {
    }
}
