/*
 * Fixed numeric identifiers for HTTP API log messages, numbered consecutively from 19000 to 19020.
 */
namespace DradaRia.Log
{
    /// <summary>
    /// Log codes of the HTTP API (19000 upward).
    /// </summary>
    enum LogCodes
    {
        InfoServiceIntializing = 19000,
        InfoServiceIntialized = 19001,
        InfoServiceStarting = 19002,
        InfoServiceStarted = 19003,
        InfoServiceStopping = 19004,
        InfoServiceStopped = 19005,
        InfoNotifierAdded = 19006,
        InfoNotifierRemoved = 19007,
        InfoListenerRestart = 19008,
        InfoAuthTypeSetTo = 19009,
        InfoHttpListenerStarting = 19010,
        InfoHttpListenerStarted = 19011,
        InfoHttpListenerStopping = 19012,
        DebugHttpListenerInitializing = 19013,
        DebugHttpListenerInitialized = 19014,
        DebugAddUriPrefix = 19015,
        DebugIncomingHttpRequest = 19016,
        WarnHttpListenerCannotStart = 19017,
        WarnIncomingrequestCannotProccess = 19018,
        WarnCannotSendResponse = 19019,
        /// <summary>
        /// Explicit values keep each code's number independent of member order.
        /// </summary>
        ErrorCannotInitializeHttpListener = 19020
    }
}
