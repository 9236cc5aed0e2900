using GarmeNia.Settings;

namespace OPSSDKPlugin.Config.SDK
{
    /// <summary>
    /// The .NET API settings ("SdkConfig"), kept by SdkConfigStore.
    /// </summary>
    interface ISdkConfigStore : IConfigStore<SdkConfig>
    {
    }
}
