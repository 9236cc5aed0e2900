/*
 * Registers the message text for each log code with ILogEx, split into info, warning and error
 * groups, and does so at most once per process. Some texts contain format placeholders such as {0}
 * and {1}.
 */
using System;
using System.Linq;
using GarmeNia.Log;

namespace GarmeNia.Log
{
    public class LogMessageSource
    {
        private static object locker = new object();
        private static bool registered;

        public static void RegisterLogCodes()
        {
            // The flag is checked and set under the lock, so only the first caller registers. The
            // registration itself runs after the lock is released, so a concurrent second call
            // returns at once, possibly before the first has finished.
            lock (locker)
            {
                if (registered)
                {
                    return;
                }

                registered = true;
            }

            ILogEx.RegisterInfoCode(LogCodes.InfoServiceRestartingInAPI, "Service restarting ...");
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceRestartedInAPI, "Service restarted.");
            ILogEx.RegisterInfoCode(LogCodes.InfoConfigurationLoading ,"Configuration loading...");
            ILogEx.RegisterInfoCode(LogCodes.InfoConfigurationLoaded, "Configuration loaded.");
            ILogEx.RegisterInfoCode(LogCodes.InfoConfigFound, "Configuration was found. Config name: {0}.");
            ILogEx.RegisterInfoCode(LogCodes.InfoStartingRenlaLioLogger, "Starting RenlaLioLogger with current parameters. Path: {0} Arguments: {1}");
            ILogEx.RegisterInfoCode(LogCodes.InfoStartedRenlaLioLogger, "RenlaLioLogger started.");

            ILogEx.RegisterWarnCode(LogCodes.WarnConfigVersionMismatch, "Config version {0} is differ from the latest config version {1}, creating converted config, your config will be saved with {0} suffix");
            ILogEx.RegisterWarnCode(LogCodes.WarnErrorAtLoading, "Error during load configuration: {0}");
            ILogEx.RegisterWarnCode(LogCodes.WarnConfigNotFoundCreateDefault, "Configuration was not found. Creating new default config.");

            ILogEx.RegisterErrorCode(LogCodes.ErrorAtRestartInAPI, "Exception occured at RestartService : {0}: {1}.");


        }
    }
}
