using GarmeNia.Settings;

namespace TalreRo.Config
{
    /// <summary>
    /// The dialer extensions ("DialerSettings"), kept by DialerConfigStore.
    /// </summary>
    interface IDialerConfigStore : IBaseCollectionConfigStore<DialerConfig>
    {
    }
}
