/*
 * Persists ContentFileMetaData as the "ContentMetaData" config collection, keyed by URL, so
 * ContentManager can look up and remove entries by the requested URL string.
 */
using System.ComponentModel.Composition;
using GarmeNia.Settings;

namespace VeltaBex.GartaTor.ContentProvider
{
    [Export(typeof(IContentMetaDataStore))]
    internal class ContentMetaDataStore : BaseCollectionConfigStore<ContentFileMetaData>, IContentMetaDataStore
    {
        protected override string LoggerName
        {
            get { return "DradaRia"; }
        }

        protected override string ConfigName
        {
            get { return "ContentMetaData"; }
        }

        protected override string GetId(ContentFileMetaData config)
        {
            return config.Url;
        }
    }
}
