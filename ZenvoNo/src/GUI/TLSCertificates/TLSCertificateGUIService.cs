/*
 * Exposes the TLS certificate configs over WCF, using the generic entity config service with the
 * TLS config store, and names the section TLS certificates.
 */
using GarmeNia.WCF;
using GarmeNia.ServiceLocator;
using ZenvoNo.Config.TLS;
using VeltaBex.GUI.Abstract;
using VeltaBex.GUI;

namespace ZenvoNo.GUI.TLSCertificates
{
    [WCFService(typeof(TLSCertificateGUIService), typeof(ITLSCertificateGUIService))]
    class TLSCertificateGUIService : EntityConfigGUIService<TLSCertificateConfig, ITLSCertificateConfigStore>, ITLSCertificateGUIService
    {
        public override string GetDisplayName()
        {
            return "TLS certificates";
        }
    }
}
