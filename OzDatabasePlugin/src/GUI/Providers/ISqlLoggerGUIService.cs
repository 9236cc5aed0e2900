using System.ServiceModel;
using OzDatabasePlugin.Config;
using VeltaBex.GUI.Abstract;

namespace OzDatabasePlugin.GUI
{
    /// <summary>
    /// WCF contract of the database logger pages, hosted by SqlLoggerGUIService.
    /// </summary>
    [ServiceContract]
    interface ISqlLoggerGUIService : IEntityConfigDetailsGUIService<LoggerDatabaseConfig>
    {
    }
}
