using System.ServiceModel;
using VeltaBex.GUI.Abstract;
using VeltaBex.Config.Addressbook;

namespace VelraVia.GUI.Service
{
    /// <summary>
    /// WCF contract of the addressbook settings page (AddressbookEntityConfigGUIService).
    /// </summary>
    [ServiceContract]
    public interface IAddressbookEntityConfigGUIService : IGUIService<AddressbookConfig>
    {
    }
}
