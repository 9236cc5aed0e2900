/*
 * WCF contract for the blacklist GUI that extends the entity config GUI service with a lookup by
 * IP address and paged retrieval.
 */
using ZenvoNo.GUI.Security.BlacklistEntry;
using EltaTor.Templates.Grid;
using VeltaBex.GUI.Abstract;
using VeltaBex;
using System.ServiceModel;

namespace ZenvoNo.GUI.Security.Interfaces
{
    [ServiceContract]
    interface IBlacklistGUIService : IEntityConfigGUIService<global::ZenvoNo.GUI.Security.BlacklistEntry.BlacklistEntryConfig>
    {
        [OperationContract]
        BlacklistEntryConfig GetEntryWithIPAddress(string ipAddress);

        /// <summary>
        /// Returns one page of entries, selected and ordered by the grid filter properties sent
        /// from the UI.
        /// </summary>
        [OperationContract]
        PageResult<BlacklistEntryConfig> GetPage(GridFilterProperties properties);
    }
}
