using GarmeNia.Settings;

namespace ZenvoNo.Config.TLS
{
    public interface ITLSCertificateConfigStore : IBaseCollectionConfigStore<TLSCertificateConfig>
    {
    }
}
