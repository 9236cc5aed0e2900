/*
 * Assigns a fixed numeric identifier to each log event of the SMS drivers, SMPP client, GSM modem
 * autodetection and the service lifecycle. Codes run without gaps from 12000 to 12138. Most names
 * begin with Info, Warn, Error or Debug to mark severity, but numbers are not grouped by severity,
 * so warnings sit among errors from 12040 to 12049. A new code goes after 12138 and must not reuse
 * a taken value; the server codes in LogCodesServer start at 12500.
 */
namespace BrireRex.Log
{
    internal enum LogCodes
    {
        /// <summary>
        /// Service lifecycle events; InfoSmsServiceStopped comes later, at 12131.
        /// </summary>
        InfoSmsServiceStarting = 12000,
        InfoSmsServiceStopping = 12001,
        InfoSmsServiceRestarting = 12002,
        /// <summary>
        /// GSM modem start-up steps from 12003 to 12021: PIN, text mode, message stores, network
        /// registration and SMS centre handling.
        /// </summary>
        InfoGsmModemNoResponse = 12003,
        InfoGsmModemPinResult = 12004,
        InfoGsmModemPinEmpty = 12005,
        InfoGsmModemPinSettingResult = 12006,
        InfoGsmModemTextModeLonger160 = 12007,
        InfoGsmModemMessageStores = 12008,
        InfoGsmModemCMTnotSupported = 12009,
        InfoGsmModemRegistrationInfoUnavailable = 12010,
        InfoGsmModemRegisteredToNetwork = 12011,
        InfoGsmModemNotRegisteredToNetwork = 12012,
        InfoGsmModemRegistering = 12013,
        InfoGsmModemOperatorSelection = 12014,
        InfoGsmModemAutodetectSmsCenter = 12015,
        InfoGsmModemSimSMSCDifference = 12016,
        InfoGsmModemSimSMSCEmpty = 12017,
        InfoGsmModemSimAndConfigSMSCEmpty = 12018,
        InfoGsmModemSimSMSCModified = 12019,
        InfoGsmModemSimSMSCWillBeUsed = 12020,
        InfoGsmModemSimSMSCModificationNotApplicable = 12021,
        /// <summary>
        /// Connect, disconnect and detection state of the GSM driver, 12022 to 12028.
        /// </summary>
        InfoInfoGsmConnectedDisconnect = 12022,
        InfoGsmAlreadyDetectModem = 12023,
        InfoGsmModemNotAvailable = 12024,
        InfoGsmModemConnectingTo = 12025,
        InfoGsmConnectingCanceled = 12026,
        InfoGsmModemOperationModePdu = 12027,
        InfoGsmModemOperationModeText = 12028,
        InfoLicenseExpired = 12029,
        /// <summary>
        /// Per-envelope progress in any driver, 12030 to 12034: received, sending, sent, not sent,
        /// delivered.
        /// </summary>
        InfoDriverEnvelopeReceived = 12030,
        InfoDriverEnvelopeSending = 12031,
        InfoDriverEnvelopeSent = 12032,
        InfoDriverEnvelopeNotSent = 12033,
        InfoDriverEnvelopeDelivered = 12034,


        /// <summary>
        /// GSM decoding and sending errors and autodetect conflicts, then envelope file storage
        /// problems from 12043 to 12048.
        /// </summary>
        ErrorGsmModemCannotDecodeSubmitCallbackValue = 12035,
        ErrorGsmModemNoSupportedUDHeaderType = 12036,
        ErrorGsmModemNoResponseWhileSendingEnv = 12037,
        ErrorGsmSendingFailed = 12038,
        ErrorGsmMessageReadingFailed = 12039,
        WarnGsmConnectingIngored = 12040,
        WarnGsmConnectWhileAutodetect = 12041,
        WarnGsmDisconnectWhileAutodetect = 12042,
        ErrorComCannotCreateDir = 12043,
        WarnComCannotSerializeEnvelope = 12044,
        WarnComCannotSaveErrorfile = 12045,
        WarnCannotDeserializeEnvelope = 12046,
        WarnComCannotDeleteEnvelope = 12047,
        WarnComCannotDeleteEnvelopeErrorFile = 12048,
        WarnDriverConfigSomeParameterRequired = 12049,


        /// <summary>
        /// Multipart encoding, login outcomes and delivery-report matching, 12050 to 12059.
        /// </summary>
        InfoDriverEncodingPduCount = 12050,
        InfoDriverEnelopePartSent = 12051,
        InfoDriverLoginSuccessful = 12052,
        InfoDriverLoginFailed = 12053,
        InfoDriverLoginTimeOut = 12054,
        InfoDriverLoginTerminated = 12055,
        InfoDriverDisconnectfromRemote = 12056,
        /// <summary>
        /// Delivery-report matching outcomes; 12129 later adds the rejected final status.
        /// </summary>
        InfoDriverDeliveryReportMacthPendingStatus = 12057,
        InfoDriverDeliveryReportNotFindMatch = 12058,
        InfoDriverDeliveryReportMacthFinalStatus = 12059,
        InfoDriverUninstalled = 12060,
        InfoDriverIncomingSmsRoutingFailed = 12061,
        InfoDriverEnvSendingMissedRecipient = 12062,
        InfoDriverEnvSendingMissedMsgData = 12063,
        ErrorDriverErrorOutEnvProcessing = 12064,
        InfoDriverReachMaxWindowSize = 12065,
        ErrorDriverRemoveEnvelopeFaild = 12066,
        /// <summary>
        /// TCP socket connection to the SMSC, 12067 to 12072.
        /// </summary>
        InfoTcpSocketConnecting = 12067,
        WarnTcpSocketCannotResolveIP = 12068,
        InfoTCPSocketCannotConnectToSmsc = 12069,
        InfoTCPSocketCommunicationChannelOpened = 12070,
        ErrorTcpSocketSendError = 12071,
        InfoTcpSocketClosedbyRemote = 12072,
        /// <summary>
        /// SMPP transaction and envelope-history timeouts and connect conflicts, 12073 to 12083.
        /// </summary>
        DebugSmppTransactionTimedOut = 12073,
        ErrorSmppCannotDecodeDate = 12074,
        ErrorSmppCannotDecodeDeliveryReport = 12075,
        WarnSmppTransactionTerminated = 12076,
        DebugSmppEnvelopeHistoryTimedOut = 12077,
        InfoSmppEnvelopeHistoryTerminated = 12078,
        DebugSmppTimedoutResponseReceived = 12079,
        InfoSmppNoconnectionDisconnect = 12080,
        InfoGsmNoConnectionDisconnect = 12081,
        WarnSmppAlreadyConnecting = 12082,
        InfoSmppCancelingConnetcing = 12083,

        /// <summary>
        /// Raw PDU tracing, one code for each direction.
        /// </summary>
        DebugPduIncoming = 12084,
        DebugPduOutgoing = 12085,
        DebugDriverUnknownMsgConatinerType = 12086,

        /// <summary>
        /// Serial port and SMPP PDU decoding failures.
        /// </summary>
        ErrorConnectSerialPort = 12087,
        ErrorWriteSerialPort = 12088,
        ErrorCannotDecodeSmppPdu = 12089,

        /// <summary>
        /// GSM autodetection run from 12090 to 12095: start, port existence, outcome and user stop.
        /// </summary>
        InfoGsmAutodetectionStart = 12090,
        InfoSerialportNotExists = 12091,
        InfoGsmAutodetectionFinishedNotFound = 12092,
        InfoGsmAutodetectionSuccessfullyFinished = 12093,
        InfoGsmAutodetectionStartAllPort = 12094,
        InfoGsmAutodetecitonStoppedByUser = 12095,

        /// <summary>
        /// Per-port probing during autodetection, up to 12113: open, speed, hardware model, SMSC
        /// and PDU-mode checks.
        /// </summary>
        InfoDeterminatingPortConnectivity = 12096,
        InfoOpenSerialPort = 12097,
        InfoOpenSucceeded = 12098,
        InfoDeterminatingPortSpeed = 12099,

        InfoPortOpeningFailed = 12100,
        InfoCheckingSpeedWithflowControl = 12101,
        InfoPortSpeedCheckingSuccess = 12102,
        InfoNoresponseFromModem = 12103,
        InfoDetectingHardwareModel = 12104,
        InfoManufacturer = 12105,
        InfoModel = 12106,
        InfoRevision = 12107,
        InfoDetectingSMSC = 12108,
        InfoSmsCenterOnSim =12109,
        InfoDetectingCapabilities = 12110,
        InfoModemSupportPduMode = 12111,
        InfoModemNotSupportingPduMode = 12112,
        InfoModemPduModeDeterminationFailed = 12113,

        /// <summary>
        /// Mixed later additions, 12114 to 12127.
        /// </summary>
        InfoServiceIntializing = 12114,
        InfoServiceIntialized = 12115,
        DebugDriverChangeState = 12116,
        DebugCurrentGsmMemory = 12117,
        InfoAvailableSerialPorts = 12118,
        InfoGsmModemInitializingFinished = 12119,
        ErrorIncomingRequestProcessFailed = 12120,
        WarnSmppAlreadyConnected = 12121,
        ErrorDeleteMessageFromModemstorage = 12122,
        WarnGsmNotSupportedIncomingPdu = 12123,
        DebugUnbindTransactionCompleted = 12124,
        DebugGsmStatusReportPduReceived = 12125,
        ErrorAtGUISericeRegistration = 12126,
        InfoMessageLoopDetected = 12127,

        /// <summary>
        /// Later additions up to 12138; new codes follow the last one.
        /// </summary>
        ErrorCannotHandleSmppPdu = 12128,
        InfoDriverDeliveryReportMacthFinalStatusRejected = 12129,
        InfoCommonIdleSmsProcessedByApp = 12130,
        InfoSmsServiceStopped = 12131,
        InfoCommonCannotSendDataOnTransport = 12132,
        ErrorCommonNotSupportedMessage = 12133,
        DebugAddDriverToConfig = 12134,
        DeburRemovedDriverFromConfig = 12135,

        /// <summary>
        /// Multipart SMS header handling and config options that get ignored.
        /// </summary>
        WarnNotSupportedUdheaderInformation = 12136,
        InfoUnknowMultipartSms = 12137,
        WarnOptionalParamIgnoredFromConfig = 12138


    }
}
