using System.ServiceModel;
using OzDatabasePlugin.Config;
using VeltaBex.GUI.Abstract;

namespace OzDatabasePlugin.GUI
{
    /// <summary>
    /// WCF contract of the SQL GartaTor extension pages, hosted by GartatorSqlExtensionProvider.
    /// </summary>
    [ServiceContract]
    interface IGartatorSqlGUIService : IExtensionGUIService<GartatorDatabaseConfig>
    {
    }
}
