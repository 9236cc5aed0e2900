using GarmeNia;

namespace OzCallQueuePlugin.Log
{
    /// <summary>
    /// Maps each call queue log code to its message template.
    /// </summary>
    internal class LogMessageSource
    {
        public static void RegisterLogCodes()
        {
            ILogEx.RegisterInfoCode(LogCodes.InfoMaximumQueueWaitTimeEarned, "Call queue {0}: maximum queue wait time earned.");
            ILogEx.RegisterDebugCode(LogCodes.DebugStartToCallGroup, "Call queue {0} starts to call the members ({1}).");
            ILogEx.RegisterDebugCode(LogCodes.DebugReStartToCallGroup, "Call queue {0} restarts to call the members.");
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceStopped, "{0} service stopped.");
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceStopping, "{0} service stopping...");
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceStarted, "{0} service started.");
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceStarting, "{0} service starting...");
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceIntializing, "{0} service initializing...");
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceIntialized, "{0} service initialized.");
            ILogEx.RegisterInfoCode(LogCodes.InfoAddCallQueue, "Call queue {0} added. Members: {1}, ringing strategy: {2}.");
            ILogEx.RegisterInfoCode(LogCodes.InfoCallQueueStoppped_MaximumQueueWaitTimeEarned, "Call queue {0} stopped: the maximum queue wait time ({1} sec) is earned.");
            ILogEx.RegisterInfoCode(LogCodes.InfoGroupStoppped_CallerHungUp, "Call queue {0} stopped: the caller hung up.");
            ILogEx.RegisterInfoCode(LogCodes.InfoGroupStoppped_MemberAnswered, "Call queue {0} stopped: a member answered.");
        }
    }
}
