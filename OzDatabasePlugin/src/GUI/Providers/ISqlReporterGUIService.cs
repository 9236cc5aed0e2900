using System.ServiceModel;
using OzDatabasePlugin.Config;
using VeltaBex.GUI.Abstract;

namespace OzDatabasePlugin.GUI
{
    /// <summary>
    /// WCF contract of the database call reporter pages, hosted by SqlReporterGUIService.
    /// </summary>
    [ServiceContract]
    interface ISqlReporterGUIService : IEntityConfigDetailsGUIService<ReportDatabaseConfig>
    {
    }
}
