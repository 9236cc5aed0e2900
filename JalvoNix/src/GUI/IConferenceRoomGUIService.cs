/*
 * WCF service contract for the conference room GUI that adds a query for a room's active
 * participants.
 */
using VeltaBex.Config.ConferenceRoom;
using VeltaBex.GUI.Abstract;
using System.ServiceModel;

namespace JalvoNix.GUI
{
    [ServiceContract]
    interface IConferenceRoomGUIService :
        IExtensionGUIService<ConferenceRoomConfig>
    {
        [OperationContract]
        int? GetActiveParticipants(string id);
    }
}
