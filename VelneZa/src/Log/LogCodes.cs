/*
 * Assigns the numeric codes used when writing log entries. The codes run without gaps from 13000
 * to 13029 and are grouped by prefix into Info, Warn, Error and Debug. Each number is set
 * explicitly, so reordering members does not change the codes already in written logs. A new
 * member would take 13030 to keep the run unbroken.
 */
namespace VelneZa.Log
{
    internal enum LogCodes
    {
        InfoServiceStarting = 13000,
        InfoServiceStarted = 13001,
        InfoServiceStopping = 13002,
        InfoServiceStopped = 13003,
        InfoCallStateChanged = 13004,
        InfoRegisterRequestReceived = 13005,
        InfoAccessDenied = 13006,
        InfoAccessDeniedExtensionLimit = 13007,
        InfoAccessGrantedNoAuth = 13008,
        InfoAuthenticationNeeded = 13009,
        InfoUserLogOff = 13010,
        InfoAccessDeniedBadPass = 13011,
        InfoAuthManagerCLoseConnection = 13012,
        InfoAccessGrantedChallangeOk = 13013,
        InfoClientStateChanged = 13014,
        InfoThisClientStateChanged = 13015,
        InfoWebphoneClientTestingOffline = 13016,
        InfoWebphoneClientTestingOnline = 13017,

        WarnClientConfigNotFound = 13018,
        WarnCantRegisterUserDisabled = 13019,

        ErrorWebhoneCall = 13020,
        ErrorWebphoneCallStop = 13021,

        ErrorChatConsoleVersionCheck = 13022,
        ErrorSelectChatconsoleUpdatePort = 13023,

        DebugPublishPlayStream = 13024,
        DebugBypass = 13025,
        DebugClientAddedToManager = 13026,
        DebugSubscribeToClientEvents = 13027,

        DebugClientRemoveFromClientManager = 13028,

        DebugClientNotificationNotallowed = 13029,
    }


}
