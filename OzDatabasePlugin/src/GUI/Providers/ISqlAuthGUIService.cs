using System.ServiceModel;
using OzDatabasePlugin.Config;
using VeltaBex.GUI.Abstract;

namespace OzDatabasePlugin.GUI
{
    /// <summary>
    /// WCF contract of the database authenticator pages, hosted by SqlAuthGUIService.
    /// </summary>
    [ServiceContract]
    interface ISqlAuthGUIService : IEntityConfigDetailsGUIService<AuthDatabaseConfig>
    {
    }
}
