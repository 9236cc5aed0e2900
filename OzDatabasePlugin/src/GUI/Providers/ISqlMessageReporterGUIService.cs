using System.ServiceModel;
using OzDatabasePlugin.Config;
using VeltaBex.GUI.Abstract;

namespace OzDatabasePlugin.GUI
{
    /// <summary>
    /// WCF contract of the database message reporter pages, hosted by SqlMessageReporterGUIService.
    /// </summary>
    [ServiceContract]
    interface ISqlMessageReporterGUIService : IEntityConfigDetailsGUIService<MessageReportDatabaseConfig>
    {
    }
}
