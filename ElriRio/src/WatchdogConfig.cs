/*
 * Settings for the watchdog, carried as a data contract with the service operations that read and
 * replace them. The constructor fills in defaults for memory, CPU and restart checks and the HTTP
 * address. Members left at their type default are Started, EnableAutomaticRestart and SelectedPort
 * (false, false, null). AvailableSerialPorts has no DataMember attribute, so it is not part of the
 * serialized contract.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ElriRio
{
    [DataContract]
    public class WatchdogConfig
    {
        public WatchdogConfig()
        {
            EnableMemoryChecking = true;
            // Threshold in megabytes.
            MaxMemoryInMB = 500;
            EnableCPUChecking = true;
            // Usage threshold, paired with the wait time below in minutes.
            MaxCPUUsage = 60;
            MaxCPUUsageWaitTimeInMinutes = 5;
            EnableScheduledRestart = true;
            // The default restart time is hour 2, minute 0.
            ScheduledRestartHour = 2;
            ScheduledRestartMinute = 0;
            // Host and port with no scheme prefix.
            HttpApiAddress = "localhost:7780";
            LcdEnabled = false;
            AvailableSerialPorts = new List<string>();
        }

        [DataMember]
        public bool Started { get; set; }

        [DataMember]
        public bool EnableMemoryChecking { get; set; }

        [DataMember]
        public int MaxMemoryInMB { get; set; }

        [DataMember]
        public bool EnableCPUChecking { get; set; }

        [DataMember]
        public int MaxCPUUsage { get; set; }

        [DataMember]
        public int MaxCPUUsageWaitTimeInMinutes { get; set; }

        [DataMember]
        public bool EnableScheduledRestart { get; set; }

        [DataMember]
        public int ScheduledRestartHour { get; set; }

        [DataMember]
        public int ScheduledRestartMinute { get; set; }

        [DataMember]
        public bool EnableAutomaticRestart { get; set; }

        [DataMember]
        public string SelectedPort { get; set; }

        [DataMember]
        public string HttpApiAddress { get; set; }

        [DataMember]
        public bool LcdEnabled { get; set; }

        public List<string> AvailableSerialPorts { get; set; }
    }
}
