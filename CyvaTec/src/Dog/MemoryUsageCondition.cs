/*
 * Reads the named process's private working set from a performance counter on each IsValid call,
 * converts it to MB and fails when it exceeds the limit, setting ErrorString. A failed counter
 * read or log call counts as passing. Dispose releases the counter.
 */
using System;
using System.Diagnostics;

namespace CyvaTec.Dog
{
    /// <summary>
    /// Fails whenever private working set exceeds the limit in MB on a single reading.
    /// </summary>
    internal class MemoryUsageCondition : IWatchdogCondition
    {
        private PerformanceCounter memoryUsagePerfCounter;
        private int maxMemoryUsage;
        private int tickCounter;

        public MemoryUsageCondition(string instanceName, int maxMemoryUsage)
        {
            memoryUsagePerfCounter = new PerformanceCounter("Process", "Working Set - Private", instanceName);
            this.maxMemoryUsage = maxMemoryUsage;

        }

        public bool IsValid()
        {
            try
            {
                // Bytes to MB by integer division, e.g. 3221225472 gives 3072; the Int64
                // conversion keeps readings above 2 GB from overflowing.
                var sizeMb = Convert.ToInt64(memoryUsagePerfCounter.NextValue()) / 1024 / 1024;
                // Logs on the first call and every sixtieth after.
                if (tickCounter % 60 == 0)
                {
                    Log.Logger.Instance.LogFormat("Current memory usage: {0} MB.", sizeMb);
                }
                tickCounter++;


                // Strictly greater, so a reading equal to the limit passes.
                if (sizeMb > maxMemoryUsage)
                {
                    // Not cleared by later passing readings.
                    ErrorString = string.Format("memory usage currently {0} which is higher than {1}", sizeMb, maxMemoryUsage);
                    return false;
                }
            }
            catch (System.Exception)
            {
             }
            return true;
        }

        public string ErrorString { get; private set; }

        public void Dispose()
        {
            memoryUsagePerfCounter.Dispose();
        }
    }
}
