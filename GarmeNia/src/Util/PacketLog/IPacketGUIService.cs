/*
 * Declares a WCF contract that answers, for a master session id, where its packet logs are and
 * whether a log is available.
 */
using System.ServiceModel;


namespace GarmeNia.Util.PacketLog {
    [ServiceContract]
    public interface IPacketGUIService {
        [OperationContract]
        string GetCallPacketLogDirectory(string masterSessionId);
        [OperationContract]
        bool IsPacketLogAvailable(string masterSessionId);
    }
}
