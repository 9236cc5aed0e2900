using System.ServiceModel;
using VelraVia.Config.Providers;
using VeltaBex.GUI.Abstract;

namespace VelraVia.GUI.Service
{
    /// <summary>
    /// WCF contract of the addressbook provider forms (ProviderEntityConfigGUIService).
    /// </summary>
    [ServiceContract]
    public interface IProviderEntityConfigGUIService : IEntityConfigGUIService<ProviderConfig>
    {
    }
}
