/*
 * Binds each log code constant from LogCodes and LogCodesServer to a fixed message text and a
 * severity, by calling ILogEx's RegisterInfoCode, RegisterWarnCode, RegisterErrorCode or
 * RegisterDebugCode once per code. The single static method takes no input and keeps no state of
 * its own, so every pairing is held wherever ILogEx stores it. Texts with numbered slots such as
 * {0} and {1} fix how many values the logging code must supply, and in what order. The codes cover
 * the SMS service lifecycle, GSM modem setup and autodetection, envelope and delivery-report
 * handling, TCP and SMPP client connections, and an SMPP server.
 */
using GarmeNia;
namespace BrireRex.Log
{
    /// <summary>
    /// Has no fields and no instance members; it only groups the registration calls below under one
    /// static method.
    /// </summary>
    internal class LogMessageSource
    {
        #region Methods

        /// <summary>
        /// Runs every registration in source order, one call per code. Nothing in this class calls
        /// it, so whoever starts logging decides when it runs. Severity comes from which Register
        /// method a line uses, not from where the line sits or what the constant is named. Moving a
        /// code between info, warn, error and debug therefore means changing the method, not the
        /// text. Error and debug lines are mixed in among info ones further down, so the file's
        /// grouping is only a loose guide.
        /// </summary>
        public static void RegisterLogCodes()
        {
            // Info-level registrations begin here; most of the calls that follow use this same
            // method.
            ILogEx.RegisterInfoCode(LogCodes.InfoLicenseExpired, "Cannot send message, because your license expired.");

            // The count of ten is literal wording, not a slot. It stays the same whatever limit
            // the sending code applies, and only {0} is filled in when the message is logged.
            ILogEx.RegisterInfoCode(LogCodes.InfoMessageLoopDetected, "Send loop prevention activated. The same text has been sent to the same recipient more than 10 times in a row. {0}");

            ILogEx.RegisterInfoCode(LogCodes.InfoServiceIntializing, "SMS Service initializing...");

            ILogEx.RegisterInfoCode(LogCodes.InfoServiceIntialized, "SMS Service initialized.");

            ILogEx.RegisterInfoCode(LogCodes.InfoSmsServiceStarting, "SMS service starting...");

            ILogEx.RegisterInfoCode(LogCodes.InfoSmsServiceRestarting, "SMS service restarting...");

            ILogEx.RegisterInfoCode(LogCodes.InfoSmsServiceStopping, "SMS service stopping...");

            ILogEx.RegisterInfoCode(LogCodes.InfoSmsServiceStopped, "SMS service stopped.");

            // The single slot holds the port that was tried. For example, a port name COM3 yields
            // "...received from modem on COM3. Check data cable...". The literal ends with a space
            // after the final question mark.
            ILogEx.RegisterInfoCode(LogCodes.InfoGsmModemNoResponse, "Port has been successfully opened, but no response has been received from modem on {0}. Check data cable, or try different baud rate! Is your GSM phone or modem powered on? ");

            ILogEx.RegisterInfoCode(LogCodes.InfoGsmModemPinResult, "Pin code status: {0}");

            // The configuration form field and tab names are part of the literal text, so if those
            // labels change, this message has to be edited by hand to match.
            ILogEx.RegisterInfoCode(LogCodes.InfoGsmModemPinEmpty, "A PIN code needs to be entered to start the modem, but no PIN code is defined in the 'Pin code' field of the 'Port settings' tab of the configuration form. Please specify the PIN code in the configuration form!");

            ILogEx.RegisterInfoCode(LogCodes.InfoGsmModemPinSettingResult, "A PIN code needs to be entered.");

            ILogEx.RegisterInfoCode(LogCodes.InfoGsmModemTextModeLonger160, "Some modems cannot send messages longer then 160 characters in text mode.");

            ILogEx.RegisterInfoCode(LogCodes.InfoGsmModemMessageStores, "The GSM modem and the SIM card have the following message stores: {0}");

            ILogEx.RegisterInfoCode(LogCodes.InfoGsmModemCMTnotSupported, "This modem does not support GSM Phase 2, so CMT memory reading option is not available. Using CMGL instead.");

            ILogEx.RegisterInfoCode(LogCodes.InfoGsmModemRegistrationInfoUnavailable, "GSM Network registration information is not available.");

            ILogEx.RegisterInfoCode(LogCodes.InfoGsmModemRegisteredToNetwork, "The GSM modem is registered to the GSM network.");

            ILogEx.RegisterInfoCode(LogCodes.InfoGsmModemNotRegisteredToNetwork, "The modem is NOT registered to the GSM network. Check your antenna! Disable PIN Code!");

            ILogEx.RegisterInfoCode(LogCodes.InfoGsmModemRegistering, "The modem is currently searching for a GSM network. It is not connected. There is no signal. Check your antenna!");

            ILogEx.RegisterInfoCode(LogCodes.InfoGsmModemOperatorSelection, "GSM network information: {0}");

            // The backslash-escaped quotes become literal double quotes around the slot, so an
            // SMSC value of +100 prints as "+100" inside quotation marks.
            ILogEx.RegisterInfoCode(LogCodes.InfoGsmModemAutodetectSmsCenter, "The SIM SMSC is \"{0}\".");

            // Slot order matters here. {0} is the SIM's SMSC address and {1} is the one from the
            // configuration form. Passing them swapped would still format without error but would
            // print a misleading message.
            ILogEx.RegisterInfoCode(LogCodes.InfoGsmModemSimSMSCDifference, "The address of SIM SMSC ({0}) is different from the address of SMSC specified in the configuration form ({1})");

            ILogEx.RegisterInfoCode(LogCodes.InfoGsmModemSimSMSCEmpty, "SMSC address in SIM Card is empty!");

            ILogEx.RegisterInfoCode(LogCodes.InfoGsmModemSimSMSCModified, "SIM card SMSC number has been modified to {0}.");

            ILogEx.RegisterInfoCode(LogCodes.InfoGsmModemSimSMSCModificationNotApplicable, "You cannot to override SIM SMSC because in your configuration SMSC address is not configured properly.");

            ILogEx.RegisterInfoCode(LogCodes.InfoGsmModemSimSMSCWillBeUsed, "Address of SIM SMSC ({0}) will be used!");

            ILogEx.RegisterInfoCode(LogCodes.InfoGsmModemSimAndConfigSMSCEmpty, "Both, the address of SIM SMSC and the address of SMSC specified in the configuration form are empty! You have to specify an SMSC to make SMS working. Check: http://www.smsdocs.example/index.php?ow_page_number=199");

            ILogEx.RegisterInfoCode(LogCodes.InfoInfoGsmConnectedDisconnect, "Disconnect from serial port: '{0}'");

            ILogEx.RegisterInfoCode(LogCodes.InfoGsmAlreadyDetectModem, "You are connected to the following serial port: '{0}', You must disconnect first and try again the GSM modem autodetection.");

            ILogEx.RegisterInfoCode(LogCodes.InfoAvailableSerialPorts, "Available serial ports: {0}.");

            ILogEx.RegisterInfoCode(LogCodes.InfoGsmModemInitializingFinished, "SMS modem connection initializing finished.");

            ILogEx.RegisterInfoCode(LogCodes.InfoCommonCannotSendDataOnTransport, "Cannot send data on Transport layer because it does not connected to remote host.");

            // Registered through RegisterErrorCode even though it sits among info registrations,
            // so this code logs at error severity.
            ILogEx.RegisterErrorCode(LogCodes.ErrorCommonNotSupportedMessage, "Not Supported message type.");

            ILogEx.RegisterInfoCode(LogCodes.InfoGsmNoConnectionDisconnect, "Disconnect command is ignored because it has already in offline state.");

            // Takes two values in order: {0} is the driver connection, matching the wording "on
            // {0} driver connection", and {1} is the envelope.
            ILogEx.RegisterInfoCode(LogCodes.InfoDriverEnvelopeReceived, "An envelope received on {0} driver connection. Envelope {1}");

            ILogEx.RegisterInfoCode(LogCodes.InfoDriverEnvelopeSending, "Sending message '{0}' using service provider connection '{1}'");

            ILogEx.RegisterInfoCode(LogCodes.InfoDriverEnvelopeSent, "Message successfully sent. Reference: {0}");

            ILogEx.RegisterInfoCode(LogCodes.InfoDriverEnvelopeNotSent, "Message could not be sent. Reason: {0}");

            ILogEx.RegisterInfoCode(LogCodes.InfoDriverEnvelopeDelivered, "Message delivery is acknowledged by returned delivery reports. {0}");

            // {0} is a count of PDUs. A message split into three parts reads "Message will be sent
            // using 3 PDU(s).", and the "(s)" wording lets one text cover both one and many.
            ILogEx.RegisterInfoCode(LogCodes.InfoDriverEncodingPduCount, "Message will be sent using {0} PDU(s).");

            // Pairs a part's sequence number {0} with the reference id {1} returned by the SMSC.
            // This is the same kind of callback id that the delivery-report matching texts below
            // print in their first slot.
            ILogEx.RegisterInfoCode(LogCodes.InfoDriverEnelopePartSent, "Message part sent as sequence {0} was accepted by SMSC with callback reference id {1}");

            ILogEx.RegisterInfoCode(LogCodes.InfoDriverIncomingSmsRoutingFailed, "{0} cannot route received message from {1} because an appropriate dialplan info not found.");

            ILogEx.RegisterInfoCode(LogCodes.InfoDriverEnvSendingMissedRecipient, "Envelope sending is not possible because it has no recipient.");

            ILogEx.RegisterInfoCode(LogCodes.InfoDriverEnvSendingMissedMsgData, "Envelope sending is not possible because it has no messagedata.");

            ILogEx.RegisterInfoCode(LogCodes.InfoGsmModemNotAvailable, "Could not connect to {0} port because it is not available.");

            ILogEx.RegisterInfoCode(LogCodes.InfoGsmModemConnectingTo, "Connecting to the following serial port: '{0}'");

            ILogEx.RegisterInfoCode(LogCodes.InfoGsmConnectingCanceled, "Canceling the GSM modem connecting process.");

            ILogEx.RegisterInfoCode(LogCodes.InfoGsmModemOperationModePdu, "GsmModem operate in 'Text mode'.");

            ILogEx.RegisterInfoCode(LogCodes.InfoGsmModemOperationModeText, "GsmModem in 'PDU mode'.");

            ILogEx.RegisterInfoCode(LogCodes.InfoTcpSocketClosedbyRemote, "Connection has been closed by remote.");

            ILogEx.RegisterInfoCode(LogCodes.InfoDriverDisconnectfromRemote, "Disconnected from remote.");

            ILogEx.RegisterInfoCode(LogCodes.InfoDriverUninstalled, "Connection was uninstalled.");

            // Like most connection texts here, the single slot carries the error or detail text
            // after a fixed sentence.
            ILogEx.RegisterInfoCode(LogCodes.InfoTCPSocketCannotConnectToSmsc, "Cannot connect to SMSC. {0}");

            ILogEx.RegisterInfoCode(LogCodes.InfoTCPSocketCommunicationChannelOpened, "Communication channel has successfully opened from {0} to {1}:{2}");

            // Uses the same host-then-port slot layout as the line above, with two values instead
            // of three.
            ILogEx.RegisterInfoCode(LogCodes.InfoTcpSocketConnecting, "Connecting to {0}:{1}");

            // {0} names what hit the limit and {1} is the window size reached, for example "Driver
            // reached the maximum windowing size: 10.".
            ILogEx.RegisterInfoCode(LogCodes.InfoDriverReachMaxWindowSize, "{0} reached the maximum windowing size: {1}.");

            // This line and the next three describe the outcomes of matching a delivery report to
            // a sent envelope by callback id: dropped because the status is not final, matched
            // with a final status, matched but rejected, and not matched at all. Here {0} is the
            // non-final status.
            ILogEx.RegisterInfoCode(LogCodes.InfoDriverDeliveryReportMacthPendingStatus, "Delivery report dropped although a matching envelope was found. The delivery report status is meaningless. The delivery report status is {0}. These means, the SMS is somewhere in the mobile network, but it is not yet delivered.");

            // {0} is the callback id from the report and {1} the id of the envelope it matched;
            // the rejected variant below uses the same two slots.
            ILogEx.RegisterInfoCode(LogCodes.InfoDriverDeliveryReportMacthFinalStatus, "Delivery report matching successful for callback ID '{0}'. Matching envelope was found in the system with envelope ID '{1}' ");

            ILogEx.RegisterInfoCode(LogCodes.InfoDriverDeliveryReportMacthFinalStatusRejected, "Delivery report matching successful for callback ID '{0}'. Matching envelope was found in the system with envelope ID '{1}'. The report is indicating REJECTED status so the SMS that was tried to sent will be moved to not sent folder.");

            // The one-week age and the three listed causes are fixed wording. {0} is the unmatched
            // callback id, and {1} appends further detail after the explanation.
            ILogEx.RegisterInfoCode(LogCodes.InfoDriverDeliveryReportNotFindMatch, "Delivery report dropped, because no matching envelope found in system for callback ID '{0}'. This error can happen in three cases: The message was sent more than 1 week ago or the message reference (callback ID) returned by the SMSC during sending does not match the callback ID in the delivery report, or more than one delivery report is returned and the first one removed the entry from the delivery report registry. {1}");

            // {0} is the SMPP request type and {1} its sequence number. The terminated, timed-out
            // and late-response texts further down use the same order.
            ILogEx.RegisterInfoCode(LogCodes.InfoSmppEnvelopeHistoryTerminated, "Envelope sending failed because SMPP '{0}' transaction with sequence number '{1}' has terminated.");

            ILogEx.RegisterInfoCode(LogCodes.InfoSmppNoconnectionDisconnect, "You are not connected to a host, so disconnect operation is not applicable.");

            ILogEx.RegisterInfoCode(LogCodes.InfoDriverLoginSuccessful, "Successful login {0}");

            ILogEx.RegisterInfoCode(LogCodes.InfoDriverLoginFailed, "Login failed. {0}.");

            ILogEx.RegisterInfoCode(LogCodes.InfoDriverLoginTimeOut, "Login failed due to timeout.");

            ILogEx.RegisterInfoCode(LogCodes.InfoDriverLoginTerminated, "Login has terminated by user.");

            ILogEx.RegisterInfoCode(LogCodes.InfoSmppCancelingConnetcing, "Canceling the connecting session.");

            // The slot takes the reason an envelope could not be built from the PDU.
            ILogEx.RegisterInfoCode(LogCodes.InfoUnknowMultipartSms, "Cannot create envelope from PDU, {0}");

            // Warn-level registrations begin here. The first three cover connect or disconnect
            // requests that arrive while autodetection or another connection attempt is already
            // running.
            ILogEx.RegisterWarnCode(LogCodes.WarnGsmDisconnectWhileAutodetect, "Modem detection is under process, so it cannot disconnect. Please stop the modem detection first.");

            ILogEx.RegisterWarnCode(LogCodes.WarnGsmConnectingIngored, "You are in a connecting process, connect operation has ignored.");

            ILogEx.RegisterWarnCode(LogCodes.WarnGsmConnectWhileAutodetect, "Modem detection is under process, so it cannot connect. Please stop the modem detection first.");

            // The envelope file warnings take the file or envelope in {0} and the reason in {1}.
            // The delete warning two entries down shifts the reason to {2} to make room for the
            // error file name.
            ILogEx.RegisterWarnCode(LogCodes.WarnComCannotSerializeEnvelope, "Cannot save envelope to file: {0}. Reason: {1}");

            ILogEx.RegisterWarnCode(LogCodes.WarnComCannotSaveErrorfile, "Cannot create error file {0}. {1}");

            ILogEx.RegisterWarnCode(LogCodes.WarnCannotDeserializeEnvelope, "Cannot load envelope from file. File: {0} Reason: {1}");

            ILogEx.RegisterWarnCode(LogCodes.WarnComCannotDeleteEnvelope, "Cannot delete envelope {0}. Creating error file {1}. {2}");

            ILogEx.RegisterWarnCode(LogCodes.WarnComCannotDeleteEnvelopeErrorFile, "Error occurred while trying to delete error file. Error msg: {0}");

            // Has no slots, so the message does not say which mandatory parameter is empty.
            ILogEx.RegisterWarnCode(LogCodes.WarnDriverConfigSomeParameterRequired, "Some mandatory parameters are empty on the configuration form. This indicates, that the connection has not yet been configured. Please configure your connection!");

            ILogEx.RegisterWarnCode(LogCodes.WarnSmppTransactionTerminated, "The '{0}' request with sequence number '{1}' has terminated.");

            ILogEx.RegisterWarnCode(LogCodes.WarnSmppAlreadyConnecting, "You are already in a connecting session.");

            // Takes the same host-then-port pair as the connecting message, here for an address
            // that could not be resolved.
            ILogEx.RegisterWarnCode(LogCodes.WarnTcpSocketCannotResolveIP, "Cannot resolve IP endpoint: {0}:{1}");

            ILogEx.RegisterWarnCode(LogCodes.WarnSmppAlreadyConnected, "You have already connected to an SMPP server. Disconnect first.");

            ILogEx.RegisterWarnCode(LogCodes.WarnGsmNotSupportedIncomingPdu, "Not supported incoming PDU.");

            ILogEx.RegisterWarnCode(LogCodes.WarnNotSupportedUdheaderInformation, "Not supported Udheader information element.");

            // Has no slot, so the ignored optional parameter is not named in the logged text.
            ILogEx.RegisterWarnCode(LogCodes.WarnOptionalParamIgnoredFromConfig, "The given 'Optional parameter' has been ignored from SMPP PDU creation, because the given parameter is not a valid optional parameter.");

            // Error-level registrations begin here. Most of them carry the error or exception text
            // in {0}.
            ILogEx.RegisterErrorCode(LogCodes.ErrorTcpSocketSendError, "Unexpected error has occurred in sending operation: {0}");

            ILogEx.RegisterErrorCode(LogCodes.ErrorGsmSendingFailed, "Error occurred while GSM modem driver trying to send an envelope. Error: {0}");

            ILogEx.RegisterErrorCode(LogCodes.ErrorGsmMessageReadingFailed, "Error occurred while reading GSM modem for new messages. Error: {0}");

            // Has no slots. The cause, a lost connection to the modem, is fixed wording, not taken
            // from the failure itself.
            ILogEx.RegisterErrorCode(LogCodes.ErrorGsmModemNoResponseWhileSendingEnv, "GSM modem has not responded while it trying to send an SMS, it caused by  a connection lost with the GSM modem.");

            ILogEx.RegisterErrorCode(LogCodes.ErrorGsmModemCannotDecodeSubmitCallbackValue, "SMS PDU has successfully sent but the received callback ID decoding failed.");

            ILogEx.RegisterErrorCode(LogCodes.ErrorGsmModemNoSupportedUDHeaderType, "Not supported Udheader information element type. : {0}");

            ILogEx.RegisterErrorCode(LogCodes.ErrorComCannotCreateDir, "Cannot create directory {0}. Error: {1}");

            ILogEx.RegisterErrorCode(LogCodes.ErrorDriverErrorOutEnvProcessing, "Error occurred while {0} was processing envelope from messagerouting.");

            ILogEx.RegisterErrorCode(LogCodes.ErrorDriverRemoveEnvelopeFaild, "Error occurred while trying to remove envelopes: {0}");

            // {0} is the raw date value that failed to decode and {1} is the PDU it came from.
            ILogEx.RegisterErrorCode(LogCodes.ErrorSmppCannotDecodeDate, "Cannot decode date value {0} in PDU {1}");

            ILogEx.RegisterErrorCode(LogCodes.ErrorSmppCannotDecodeDeliveryReport, "Cannot decode delivery report {0}");

            ILogEx.RegisterErrorCode(LogCodes.ErrorConnectSerialPort, "Error occurred while trying to connect serialport. {0}");

            ILogEx.RegisterErrorCode(LogCodes.ErrorWriteSerialPort, "Error occurred while trying to write serialport.");

            ILogEx.RegisterErrorCode(LogCodes.ErrorCannotDecodeSmppPdu, "Cannot decode the following SMPP PDU: {0}");

            // {0} names the received SMPP PDU and {1} carries the reason it could not be handled.
            ILogEx.RegisterErrorCode(LogCodes.ErrorCannotHandleSmppPdu, "Cannot handle the received SMPP PDU '{0}': {1}");

            ILogEx.RegisterErrorCode(LogCodes.ErrorIncomingRequestProcessFailed, "Incoming request processing failed. {0}.");

            // {0} is the position of the message in the modem's storage, not a message id.
            ILogEx.RegisterErrorCode(LogCodes.ErrorDeleteMessageFromModemstorage, "Error while trying to delete message at position {0} from GSM modem storage.");

            ILogEx.RegisterErrorCode(LogCodes.ErrorAtGUISericeRegistration, "Error occurred while trying to register SMS GUI service.");

            //DEBUG
            ILogEx.RegisterDebugCode(LogCodes.DebugSmppEnvelopeHistoryTimedOut, "Envelope sending failed because SMPP '{0}' transaction with sequence number '{1}' has passed to the transaction timeout.");

            // Debug-level registrations run from here to the debug block's end, covering SMPP
            // transaction timeouts and low-level tracing. Like the debug registration just above,
            // this text takes the request type first and the sequence number second.
            ILogEx.RegisterDebugCode(LogCodes.DebugSmppTransactionTimedOut, "The '{0}' request with sequence number '{1}' has passed to the transaction timeout.");

            ILogEx.RegisterDebugCode(LogCodes.DebugSmppTimedoutResponseReceived, "The received '{0}' response with sequence number '{1}' has dropped because its transaction has time out.");

            // The arrow prefixes mark direction: "<--" for a PDU received and "-->" on the next
            // registration for one sent, so a trace reads as an exchange in both directions.
            ILogEx.RegisterDebugCode(LogCodes.DebugPduIncoming, "<-- {0}");

            ILogEx.RegisterDebugCode(LogCodes.DebugPduOutgoing, "--> {0}");

            ILogEx.RegisterDebugCode(LogCodes.DebugDriverUnknownMsgConatinerType, "Unknown message container type.");

            // {0} is what is changing state and {1} is the state it enters.
            ILogEx.RegisterDebugCode(LogCodes.DebugDriverChangeState, "{0} enter to {1}.");

            ILogEx.RegisterDebugCode(LogCodes.DebugCurrentGsmMemory, "Current GSM modem memory : {0}.");

            ILogEx.RegisterDebugCode(LogCodes.DebugUnbindTransactionCompleted, "Unbind transaction completed.");

            ILogEx.RegisterDebugCode(LogCodes.DebugGsmStatusReportPduReceived, "Status report PDU received for {0}");

            // This line and the next pair with each other, logging a connection being added to and
            // removed from the configuration; both are at debug level.
            ILogEx.RegisterDebugCode(LogCodes.DebugAddDriverToConfig, "Adding {0} connection to configuration.");

            ILogEx.RegisterDebugCode(LogCodes.DeburRemovedDriverFromConfig, "Removing {0} connection from configuration.");

            // Severity returns to info here even though these lines follow the debug block. The
            // autodetection and port-probing texts start at this point.
            ILogEx.RegisterInfoCode(LogCodes.InfoGsmAutodetectionStart, "GSM modem autodetection starts on '{0}' port.");

            ILogEx.RegisterInfoCode(LogCodes.InfoGsmAutodetectionStartAllPort, "GSM modem autodetection starts on all available serial port.");

            ILogEx.RegisterInfoCode(LogCodes.InfoSerialportNotExists, "The given '{0}' port not exist or not connected.");

            // {0} is the serial port name whose probe found no modem.
            ILogEx.RegisterInfoCode(LogCodes.InfoGsmAutodetectionFinishedNotFound, "Autodetection on '{0}' serial port has finished with status: No modem found.");

            ILogEx.RegisterInfoCode(LogCodes.InfoGsmAutodetectionSuccessfullyFinished, "GSM modem autodetection successfully finished.");

            ILogEx.RegisterInfoCode(LogCodes.InfoGsmAutodetecitonStoppedByUser, "Autodetection stopped by user.");

            ILogEx.RegisterInfoCode(LogCodes.InfoDeterminatingPortConnectivity, "Determining port connectivity.");

            ILogEx.RegisterInfoCode(LogCodes.InfoOpenSerialPort, "Opening '{0}' serial port...");

            ILogEx.RegisterInfoCode(LogCodes.InfoOpenSucceeded, "Opening succeeded.");

            ILogEx.RegisterInfoCode(LogCodes.InfoDeterminatingPortSpeed, "Determining port speed");

            ILogEx.RegisterInfoCode(LogCodes.InfoPortOpeningFailed, "Port opening failed.");

            // {0} is a baud rate and {1} the flow-control setting being tried. The success text
            // two lines down reports the same pair in the same order.
            ILogEx.RegisterInfoCode(LogCodes.InfoCheckingSpeedWithflowControl, "Checking port speed {0} baud with flow control {1}.");

            ILogEx.RegisterInfoCode(LogCodes.InfoPortSpeedCheckingSuccess, "Port speed checking success with the following settings Baudrate: '{0}' Flow: '{1}'.");

            ILogEx.RegisterInfoCode(LogCodes.InfoNoresponseFromModem, "No response from modem.");

            ILogEx.RegisterInfoCode(LogCodes.InfoDetectingHardwareModel, "Detecting hardware model:");

            // The manufacturer, model and revision lines each take one value, the reply for that
            // field during hardware detection.
            ILogEx.RegisterInfoCode(LogCodes.InfoManufacturer, "Manufacturer: {0}");

            ILogEx.RegisterInfoCode(LogCodes.InfoModel, "Model: {0}");

            ILogEx.RegisterInfoCode(LogCodes.InfoRevision, "Revision: {0}");

            ILogEx.RegisterInfoCode(LogCodes.InfoDetectingSMSC, "Detecting SMSC...");

            ILogEx.RegisterInfoCode(LogCodes.InfoSmsCenterOnSim, "SMS Center on SIM: {0}");

            ILogEx.RegisterInfoCode(LogCodes.InfoDetectingCapabilities, "Detecting capabilities");

            // The three PDU-mode texts separate supported, not supported and undetermined, so a
            // failed check is logged apart from a negative answer.
            ILogEx.RegisterInfoCode(LogCodes.InfoModemSupportPduMode, "GSM Modem support the required PDU mode.");

            ILogEx.RegisterInfoCode(LogCodes.InfoModemNotSupportingPduMode, "GSM Modem doesn't support the required PDU mode.");

            ILogEx.RegisterInfoCode(LogCodes.InfoModemPduModeDeterminationFailed, "GSM Modem PDU mode Supporting determination unsuccessful.");

            // Takes three values in order: where the message was removed from, which application
            // processed it, and the message id.
            ILogEx.RegisterInfoCode(LogCodes.InfoCommonIdleSmsProcessedByApp, "Message removed from {0}, because it was successfully processed by {1}. Msg id: {2}");

            // From here the constants come from LogCodesServer instead of LogCodes, but they are
            // registered through the same ILogEx calls and severities.
            ILogEx.RegisterInfoCode(LogCodesServer.InfoSmppServerServiceStarting, "SMS SMPP server service starting...");

            ILogEx.RegisterInfoCode(LogCodesServer.InfoSmppServerServiceStopping, "SMS SMPP server service stopping...");

            ILogEx.RegisterInfoCode(LogCodesServer.InfoSmppServerServiceStopped, "SMS SMPP server service stopped.");

            // Has no slot, so the wrong username is not included in the logged text.
            ILogEx.RegisterInfoCode(LogCodesServer.InfoClientWithWrongUSerName, "A client tried to connect to the server with a wrong username.");

            ILogEx.RegisterInfoCode(LogCodesServer.InfoSmppClientConnected, "Client successfully connected and identified as {0} smpp user.");

            ILogEx.RegisterInfoCode(LogCodesServer.InfoClientDisconnectedbyRemote, "Client {0} has close the connection.");

            // Has no slot, so the dropped client is not named in this text, unlike the disconnect
            // text above it.
            ILogEx.RegisterInfoCode(LogCodesServer.InfoMissingKeepAlive, "Client has run out of his keepalive time, so it has been dropped.");

            ILogEx.RegisterInfoCode(LogCodesServer.InfoEnelopePartSent, "Message part sent as sequence {0} was accepted by ESME.");

            // {0} is the message and {1} the destination it was sent to.
            ILogEx.RegisterInfoCode(LogCodesServer.InfoEnvelopeSuccessfullySent, "Message {0} successfully sent to '{1}'.");

            ILogEx.RegisterInfoCode(LogCodesServer.InfoEnvelopeReceived, "An envelope received from '{0}' ESME. Envelope: {1}");

            // Takes three values: {0} is the source, {1} the reason the message was refused, and
            // {2} the envelope.
            ILogEx.RegisterInfoCode(LogCodesServer.InfoMaxQueueSizeReachedEnvDropped, "Incoming message not accepted. Source: {0}, Reason: {1}, Envelope: {2}");

            ILogEx.RegisterInfoCode(LogCodesServer.InfoSmppUserEnvelopeSending, "Sending message '{0}' to '{1}' smppuser.");

            ILogEx.RegisterInfoCode(LogCodesServer.InfoEnvelopeSentToEsme, "Message successfully sent to '{0}' (ESME).");

            // {0} is the older client connection. Per the text, it is dropped when a new
            // connection request arrives with the same systemId.
            ILogEx.RegisterInfoCode(LogCodesServer.InfoOldClientDropped, "'{0}' client connection has been dropped because new connection request has received with same systemId.");

            ILogEx.RegisterInfoCode(LogCodesServer.InfoConfigChanged, "Configuration has changed.");

            ILogEx.RegisterInfoCode(LogCodesServer.InfoMessageStoredForSending, "Received message is being stored for later sending. Message source is '{0}'.");

            ILogEx.RegisterInfoCode(LogCodesServer.InfoSubmitedSmsRoutedTo, "Outgoing message routed to '{0}'. Message: {1}");

            ILogEx.RegisterInfoCode(LogCodesServer.InfoSendDeliveryReportPduCount, "Delivery report will be sent using {0} PDU(s).");

            // {0} is the delivery report and {1} the SMPP user it is sent to, matching the order
            // used by the sending message above.
            ILogEx.RegisterInfoCode(LogCodesServer.InfoSendDeliveryReport, "Send delivery report '{0}' to '{1}' smppuser.");

            // A debug registration placed among server info codes, again showing that placement
            // does not set severity.
            ILogEx.RegisterDebugCode(LogCodesServer.DebugUnknownClientConnect, "Unknow client is trying to connect.");

            ILogEx.RegisterDebugCode(LogCodesServer.DebugCannotFindTransactionInCach, "{0} transacion cannot find in transaction cash.");

            // {0} is the SMPP PDU and {1} the error message, in that order.
            ILogEx.RegisterErrorCode(LogCodesServer.ErrorAtGetEnvelopeFromPdu, "Error occurred while trying to create an envelope from the following smpp pdu: {0}. Error message: {1}");

            // {0} is the configured server port number that was already in use.
            ILogEx.RegisterErrorCode(LogCodesServer.ErrorSmppServerPortBusy, "SMPP Server could not start because the configured SMPP Server port '{0}' is already being used.");

            // Registered at info level although it follows the error registrations. The text has
            // no slots and ends with a trailing space.
            ILogEx.RegisterInfoCode(LogCodesServer.InfoDeliveryErrornotrouteText, "Message accepted, but it cannot be processed until the smpp extension does not have an appropriate dialplan. ");
        }

        #endregion Methods
    }
}
