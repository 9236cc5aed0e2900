/*
 * Duplex WCF contract for session notifications. Clients call the one-way Ping on the service, and
 * the service pushes session lifecycle, recording and log-file events back through the
 * ISessionNotificationSubscriber callback contract. Every operation is one-way, so no caller waits
 * for a reply.
 */
using System.ServiceModel;

namespace MelleTra.CallHistory.Hubs.SessionNotification
{
    [ServiceContract(CallbackContract = typeof(ISessionNotificationSubscriber))]
    public interface ISessionNotificationService
    {
        [OperationContract(IsOneWay = true)]
        void Ping();
    }

    [ServiceContract]
    public interface ISessionNotificationSubscriber
    {
        [OperationContract(IsOneWay = true)]
        void NotifySessionCreated(SessionInfo sessionInfo);

        [OperationContract(IsOneWay = true)]
        void NotifySessionStateChanged(SessionInfo sessionInfo);

        [OperationContract(IsOneWay = true)]
        void NotifySessionClosed(SessionInfo sessionInfo);

        [OperationContract(IsOneWay = true)]
        void RecordingCompleted(string sessionId, bool canPlay);

        [OperationContract(IsOneWay = true)]
        void WiresharkLogCreated(string sessionId);
    }
}
