/*
 * Numeric codes passed to LogWithCode for service, provider and call events; names start with
 * Info, Debug, Warn or Error.
 */
namespace ElraRio.Log
{
    /// <summary>
    /// Values are explicit and run consecutively from 20000 to 20072 with no gaps or repeats, so
    /// each member's number stays fixed regardless of declaration order.
    /// </summary>
    internal enum LogCodes
    {
        InfoServiceStarting = 20000,
        InfoServiceStarted = 20001,
        InfoServiceStopping = 20002,
        InfoServiceStopped = 20003,
        InfoProviderRemoved = 20004,
        DebugAccpetCall = 20005,
        DebugCallStateIncall = 20006,
        WarnCallError = 20007,
        WarnSendSkipSendBusy = 20008,
        DebugISDNNotInitialized = 20009,
        DebugCannotFindOutboundCaller = 20010,
        DebugAcceptISDNCall = 20011,
        DebugISDNCallStateIncall = 20012,
        DebugPBXCallCompleted = 20013,
        DebugISDNCallHanngupProblem = 20014,
        DebugAssociatingISDNNumbers = 20015,
        ErrorInvalidPhoneNumber = 20016,
        ErrorInvalidExtensionID = 20017,
        WarnCannotAddExternalIDtoCallMap = 20018,
        ErrorInvalidCannotRemove = 20019,
        InfoProviderDisabled = 20020,
        InfoProviderAdded = 20021,
        ErrorCannotAddProvider = 20022,
        ErrorCannotRegisterGuiService = 20023,
        WarnPhoneNumberDifferfromExtensionNum = 20024,
        WarnISDNDeviceNotSelected = 20025,
        WarnSelectedISDNNotFound = 20026,
        WarnCAPIAlreadyinUse = 20027,
        InfoISDNInitialized = 20028,
        InfoInitializing = 20029,
        InfoUsingController = 20030,
        ErrorCannotInitializeCAPI = 20031,

        /// <summary>
        /// Blank lines split the codes into groups; numbering continues across them without
        /// restarting.
        /// </summary>
        DebugIncomingISDNCall = 20032,
        DebugConnectIncomingISDNCallWithExtension = 20033,
        WarnISDNPhoneNumberNotAssigned = 20034,
        DebugMaxcallLimitReached = 20035,
        WarnRejectingCall = 20036,

        DebugCreatingCallHandler = 20037,
        DebugRemoveCallHandler = 20038,
        /// <summary>
        /// InfoServiceIntializing and InfoServiceIntialized are logged by ISDNProviderService's
        /// constructor, while the codes from 20000 to 20003 are logged by its Start and Stop.
        /// </summary>
        InfoServiceIntializing = 20039,
        InfoServiceIntialized = 20040,
        DebugIncomingPBXCall = 20041,

        DebugAddDefaultProviderRule = 20042,
        DebugProviderRuleAdded = 20043,
        DebugProviderRuleAddFailed = 20044,
        DebugCannotFindISDNDevices = 20045,
        DebugEnbaleDisableOutbounRule = 20046,
        DebugRuleNotexistNotEnabledDisabled = 20047,
        DebugOutboundCallRuleEnableDisable = 20048,
        /// <summary>
        /// InfoProviderModified and ErrorProviderModify are logged by the modify handler; the
        /// hourly reinitialization also reports its failures under ErrorProviderModify.
        /// </summary>
        InfoProviderModified = 20049,
        ErrorProviderModify = 20050,
        WarnCAPIDeviceRemoved = 20051,
        DebugISDNCallDisconnected = 20052,
        DebugISDNCallConnected = 20053,
        DebugClosingCalls = 20054,
        DebugOutgoingISDNCall = 20055,
        WarnErrorPrepareRecoding = 20056,
        DebugReceiveDTMF = 20057,
        DebugSendDTMFToISDNCall = 20058,
        DebugPBXCallStateChanged = 20059,
        WarnErrorDuringConnectCalls = 20060,
        DebugHangupPbxCall = 20061,
        DebugHangupISDNCall = 20062,
        DebugCleaningUp = 20063,
        DebugIncomingISDNCallsimple = 20064,
        WarnClosingIsdnCall = 20065,
        WarnClosingPBXCall = 20066,

        DebugISDNHangup = 20067,
        DebugNotifyHandlers = 20068,
        DebugHandlersNotified = 20069,
        DebugNohandlerToNotify = 20070,
        DebugUsingEchoTestHandler = 20071,
        /// <summary>
        /// Highest code in use; appending after it keeps the sequence continuous.
        /// </summary>
        ErrorWhileClosingClientconnections = 20072,

    }


}
