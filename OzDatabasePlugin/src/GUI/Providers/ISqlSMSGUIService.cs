using System.ServiceModel;
using OzDatabasePlugin.Config;
using VeltaBex.GUI.Abstract;

namespace OzDatabasePlugin.GUI
{
    /// <summary>
    /// WCF contract of the SQL SMS extension pages, hosted by SqlSmsExtensionProvider.
    /// </summary>
    [ServiceContract]
    interface ISqlSMSGUIService : IExtensionGUIService<SMSDatabaseConfig>
    {
    }
}
