using System.ServiceModel;

namespace VeltaBex.SystemStatus
{
    /// <summary>
    /// System status service contract, which can be used for getting system configuration details
    /// </summary>
    [ServiceContract]
    public interface ISystemStatusService
    {
        /// <summary>
        /// Gets the process memory usage
        /// </summary>
        /// <returns>the process memory usage</returns>
        [OperationContract]
        int GetProcessMemoryUsage();

        /// <summary>
        /// Gets total available memory
        /// </summary>
        /// <returns>total available memory</returns>
        [OperationContract]
        int GetTotalMemory();

        /// <summary>
        /// Gets the process CPU usage
        /// </summary>
        /// <returns>the process CPU usage</returns>
        [OperationContract]
        float GetProcessCPUUsage();

        /// <summary>
        /// Gets the processor name
        /// </summary>
        /// <returns>processor name</returns>
        [OperationContract]
        string GetProcessorName();

        /// <summary>
        /// Gets the free disk space
        /// </summary>
        /// <returns>free disk space</returns>
        [OperationContract]
        int GetFreeDiskSpace();

        /// <summary>
        /// Gets total disk space
        /// </summary>
        /// <returns>total disk space</returns>
        [OperationContract]
        int GetTotalDiskSpace();

        /// <summary>
        /// Gets Language informations
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        string GetLanguageInfo();

        /// <summary>
        /// Gets Network informations
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        string GetNetworkInfo();

        /// <summary>
        /// Lists all currently running operations
        /// </summary>
        /// <returns>All processes running on the machine</returns>
        [OperationContract]
        string GetTaskList();

        /// <summary>
        /// Gets the network connection statistics
        /// </summary>
        /// <returns>Network statistics string</returns>
        [OperationContract]
        string GetNetstat();

        /// <summary>
        /// Gets the IP configuration of the machine
        /// </summary>
        /// <returns>IP configuration string</returns>
        [OperationContract]
        string GetIpConfig();

        /// <summary>
        /// Gets all routing information on your machine
        /// </summary>
        /// <returns>Routing table string</returns>
        [OperationContract]
        string GetRouteInfo();

        /// <summary>
        /// Gets the system preferences
        /// </summary>
        /// <returns>system preferences</returns>
        [OperationContract]
        SystemPreferences GetSystemPreferences();
    }
}
