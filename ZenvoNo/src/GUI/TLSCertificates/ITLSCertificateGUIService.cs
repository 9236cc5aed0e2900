using System.ServiceModel;
using VeltaBex.GUI.Abstract;
using ZenvoNo.Config.TLS;

namespace ZenvoNo.GUI.TLSCertificates
{
    [ServiceContract]
    public interface ITLSCertificateGUIService : IEntityConfigGUIService<TLSCertificateConfig>
    {
    }
}
