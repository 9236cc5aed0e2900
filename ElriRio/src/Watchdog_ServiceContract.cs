/*
 * WCF duplex contract: clients call IWatchdogService, and the service reaches them through
 * IClientCallback. The callback operations are one-way, so the service does not wait for a reply.
 * Log entries and config travel as the data contracts defined alongside.
 */
using System.Collections.Generic;
using System.ServiceModel;
using ElriRio.Log;

namespace ElriRio
{
    [ServiceContract]
    public interface IClientCallback
    {
        /// <summary>
        /// One-way, so the sender gets no result or fault back.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void Pong();

        [OperationContract(IsOneWay = true)]
        void OnLogReceived(LogEntry logEntry);
    }

    /// <summary>
    /// The CallbackContract requires a duplex-capable binding.
    /// </summary>
    [ServiceContract(CallbackContract = typeof(IClientCallback))]
    public interface IWatchdogService
    {
        [OperationContract]
        bool IsStarted();

        [OperationContract]
        void CreateLog(string path);

        [OperationContract]
        void Configure(WatchdogConfig config);

        [OperationContract]
        WatchdogConfig GetConfig();

        [OperationContract]
        void Start();

        [OperationContract]
        void Stop();

        [OperationContract]
        List<LogEntry> GetLastLogEntries();

        [OperationContract]
        void Ping();
    }
}
