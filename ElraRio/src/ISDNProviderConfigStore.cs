using System.ComponentModel.Composition;
using GarmeNia.Settings;
using VeltaBex.Config.ISDN;

namespace ElraRio
{
    /// <summary>
    /// Store of the ISDN provider outside lines, keyed by ID.
    /// </summary>
    [Export(typeof(IISDNProviderConfigStore))]
    internal class ISDNProviderConfigStore : BaseCollectionConfigStore<ISDNProviderInfo>, IISDNProviderConfigStore
    {
        protected override string ConfigName
        {
            get { return "ISDNProviderSettings"; }
        }

        protected override string LoggerName
        {
            get { return "ElraRio.ISDNProviderConfigStore"; }
        }

        protected override string GetId(ISDNProviderInfo config)
        {
            return config.ID;
        }
    }
}
