using System.ComponentModel.Composition;
using GarmeNia.Settings;

namespace ZenvoNo.Config.TLS
{
    [Export(typeof(ITLSCertificateConfigStore))]
    class TLSCertificateConfigStore : BaseCollectionConfigStore<TLSCertificateConfig>, ITLSCertificateConfigStore
    {
        protected override string LoggerName
        {
            get { return "ZenvoNo.TLSCertificates"; }
        }

        protected override string ConfigName
        {
            get { return "TLSCertificates"; }
        }

        protected override string GetId(TLSCertificateConfig config)
        {
            return config.ID;
        }
    }
}
