using GarmeNia;

namespace DradaRia.Log
{
    class LogMessageSource
    {
        public static void RegisterLogCodes()
        {
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceIntializing, "HTTP API service initializing...");
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceIntialized, "HTTP API service initialized.");
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceStarting, "HTTP API service starting...");
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceStarted, "HTTP API service started.");
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceStopping, "HTTP API service stopping...");
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceStopped, "HTTP API service stopped.");
            ILogEx.RegisterInfoCode(LogCodes.InfoNotifierAdded, "HTTP notifier added to API extension {0}.");
            ILogEx.RegisterInfoCode(LogCodes.InfoNotifierRemoved, "HTTP notifier removed from API extension {0}.");
            ILogEx.RegisterInfoCode(LogCodes.InfoListenerRestart, "HTTP listener restarting.");
            ILogEx.RegisterInfoCode(LogCodes.InfoAuthTypeSetTo, "HTTP listener authentication set to {0}.");
            ILogEx.RegisterInfoCode(LogCodes.InfoHttpListenerStarting, "HTTP listener starting...");
            ILogEx.RegisterInfoCode(LogCodes.InfoHttpListenerStarted, "HTTP listener started.");
            ILogEx.RegisterInfoCode(LogCodes.InfoHttpListenerStopping, "HTTP listener stopping...");
            ILogEx.RegisterDebugCode(LogCodes.DebugHttpListenerInitializing, "HTTP listener initializing...");
            ILogEx.RegisterDebugCode(LogCodes.DebugHttpListenerInitialized, "HTTP listener initialized.");
            ILogEx.RegisterDebugCode(LogCodes.DebugAddUriPrefix, "HTTP listener prefix added: {0}");
            ILogEx.RegisterDebugCode(LogCodes.DebugIncomingHttpRequest, "Incoming HTTP {0} request from {1} (ID: {2}).");
            ILogEx.RegisterWarnCode(LogCodes.WarnHttpListenerCannotStart, "HTTP listener cannot start: {0}");
            ILogEx.RegisterWarnCode(LogCodes.WarnIncomingrequestCannotProccess, "Incoming request (ID: {0}) cannot be processed: {1}");
            ILogEx.RegisterWarnCode(LogCodes.WarnCannotSendResponse, "Cannot send response to {0}: {1}");
            ILogEx.RegisterErrorCode(LogCodes.ErrorCannotInitializeHttpListener, "Cannot initialize HTTP listener: {0}");
        }
    }
}
