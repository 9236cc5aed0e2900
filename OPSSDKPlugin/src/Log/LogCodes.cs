namespace OPSSDKPlugin.Log
{
    /// <summary>
    /// This enum contains all log codes for OPS plugin.
    /// </summary>
    public enum LogCodes
    {
        /// <summary>
        /// 26000 Version mismatch between client and server
        /// </summary>
        WarnVersionMistmatch = 26000,
        /// <summary>
        /// 26001 User provided a wrong password
        /// </summary>
        WarnInvalidPassword = 26001,
        /// <summary>
        /// 26002 SDK is starting.
        /// </summary>
        InfoSDKServerStarting = 26002,
        /// <summary>
        /// 26003 SDK is stopping.
        /// </summary>
        InfoSDKServerStopping = 26003,
        /// <summary>
        /// 26004 SDK is restarting.
        /// </summary>
        InfoSDKServerRestarting = 26004,
        /// <summary>
        /// 26005 A new client connected.
        /// </summary>
        InfoClientConnected = 26005,
        /// <summary>
        /// 26006 A client disconnected
        /// </summary>
        InfoClientDisconnected = 26006,
        /// <summary>
        /// 26007 A client logged in
        /// </summary>
        InfoLoggedIn = 26007,
        /// <summary>
        /// 26008 Login request sent by client
        /// </summary>
        DebugLoginRequest = 26008,
        /// <summary>
        /// 26009 Kicking a client
        /// </summary>
        DebugKickingClient = 26009,
    }
}
