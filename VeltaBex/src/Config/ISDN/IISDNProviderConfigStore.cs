using GarmeNia.Settings;

namespace VeltaBex.Config.ISDN
{
    /// <summary>
    /// Store of the ISDN providers.
    /// </summary>
    public interface IISDNProviderConfigStore : IBaseCollectionConfigStore<ISDNProviderInfo>
    {
    }
}
