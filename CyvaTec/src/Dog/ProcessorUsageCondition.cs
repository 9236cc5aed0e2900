/*
 * Watchdog check that fails when a process's CPU usage stays above a limit for a set number of
 * minutes. Each IsValid call takes one performance-counter reading and scales it to a share of the
 * whole machine. It then counts consecutive readings over the limit, and one reading at or below
 * the limit resets that count.
 */
using System;
using System.Diagnostics;

namespace CyvaTec.Dog
{
    internal class ProcessorUsageCondition : IWatchdogCondition
    {
        private PerformanceCounter cpuUsagePerfCounter;
        private int maxCPUUsage;
        private int maxTickCount;
        private int errorTickCounter;
        private int maxCPUUsageWaitTime;
        private int tickCounter;

        public ProcessorUsageCondition(string instanceName, int maxCPUUsage, int maxCPUUsageWaitTime)
        {
            cpuUsagePerfCounter = new PerformanceCounter("Process", "% Processor Time", instanceName);
            this.maxCPUUsage = maxCPUUsage;
            this.maxCPUUsageWaitTime = maxCPUUsageWaitTime;
            // Minutes times 60 gives the count of high readings needed at one reading per second,
            // e.g. 5 gives 300, so it is in ticks, not minutes.
            maxTickCount = maxCPUUsageWaitTime * 60;
        }

        public bool IsValid()
        {
            try
            {
                var value = cpuUsagePerfCounter.NextValue();
                if (value > 0)
                {
                    // The counter sums time across all cores, so a process using four of eight
                    // cores reads 400 and becomes 50 after dividing by ProcessorCount.
                    value = value / Environment.ProcessorCount;
                    if (value > 100)
                    {
                        value = 100;
                    }
                }

                // Logs the first reading and every 60th one after it.
                if (tickCounter % 60 == 0)
                {
                    Log.Logger.Instance.LogFormat("Current CPU usage: {0}%.", value);
                }
                tickCounter++;

                if (value > maxCPUUsage)
                {
                    errorTickCounter++;
                }
                else
                {
                    errorTickCounter = 0;
                }
                // Once the count reaches the threshold, every further high reading keeps failing;
                // a wait time of 0 makes the threshold 0, so every call fails.
                if (errorTickCounter >= maxTickCount)
                {
                    ErrorString = string.Format("CPU usage is too high the past {0} minutes", maxCPUUsageWaitTime);
                    return false;
                }
            }
            catch
            {
             }
            // A counter read that throws is reported as valid and leaves both counters unchanged.
            return true;
        }

        public string ErrorString { get; private set; }

        public void Dispose()
        {
            cpuUsagePerfCounter.Dispose();
        }
    }
}
