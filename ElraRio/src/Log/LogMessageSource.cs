/*
 * Registers the text for each ElraRio log code under a level (info, debug, warn or error) by
 * calling ILogEx once per code. RegisterLogCodes is static and keeps no state of its own. Texts
 * holding {0} or {1} expect that many extra values at the logging call, as the LogWithCode calls
 * in ISDNProviderExtension supply after the code.
 */
using GarmeNia;


using log4net;

namespace ElraRio.Log
{
    /// <summary>
    /// Holds only the static registration method and has no instance members.
    /// </summary>
    internal class LogMessageSource
    {
        /// <summary>
        /// Registrations run in level order (info, then debug, warn and error), and each pairs one
        /// LogCodes member with one text.
        /// </summary>
        public static void RegisterLogCodes()
        {
            ILogEx.RegisterInfoCode(
                LogCodes.InfoServiceIntializing,
                "ISDN provider initializing...");

            // Service lifecycle texts take no values; they come in starting/started and
            // stopping/stopped pairs.
            ILogEx.RegisterInfoCode(
                LogCodes.InfoServiceIntialized,
                "ISDN provider initialized.");

            ILogEx.RegisterInfoCode(
                LogCodes.InfoServiceStarting,
                "ISDN provider service starting...");

            ILogEx.RegisterInfoCode(
                LogCodes.InfoServiceStarted,
                "ISDN provider test service started.");

            ILogEx.RegisterInfoCode(
                LogCodes.InfoServiceStopping,
                "ISDN provider service stopping...");

            ILogEx.RegisterInfoCode(
                LogCodes.InfoServiceStopped,
                "ISDN provider service stopped.");

            // The provider texts here each take a single value, placed in the text where the
            // provider is named.
            ILogEx.RegisterInfoCode(
                LogCodes.InfoProviderRemoved,
                "ISDN provider {0} removed.");

            ILogEx.RegisterInfoCode(
                LogCodes.InfoProviderModified,
                "ISDN provider {0} configuration modified.");

            ILogEx.RegisterInfoCode(
                LogCodes.InfoProviderDisabled,
                "Provider {0} disabled.");

            ILogEx.RegisterInfoCode(
                LogCodes.InfoProviderAdded,
                "ISDN provider {0} added.");

            // InfoInitializing and InfoISDNInitialized bracket InitializeClientConnection, which
            // skips both when internalRecreation is true, so a recreated provider logs neither.
            ILogEx.RegisterInfoCode(
                LogCodes.InfoISDNInitialized,
                "ISDN device initialized.");

            ILogEx.RegisterInfoCode(
                LogCodes.InfoInitializing,
                "Initializing ISDN device");

            // ISDNProviderExtension passes the matched Controller object itself as {0}.
            ILogEx.RegisterInfoCode(
                LogCodes.InfoUsingController,
                "Using controller {0}.");

            ILogEx.RegisterDebugCode(
                LogCodes.DebugAccpetCall,
                "Accepting PBX call.");

            ILogEx.RegisterDebugCode(
                LogCodes.DebugCallStateIncall,
                "PBX call is in call.");

            // Debug texts about PBX and ISDN call steps take no values, except those with
            // placeholders further down.
            ILogEx.RegisterDebugCode(
                LogCodes.DebugISDNNotInitialized,
                "ISDN device is not initialized, rejecting PBX call.");

            ILogEx.RegisterDebugCode(
                LogCodes.DebugCannotFindOutboundCaller,
                "Cannot find a default outbound caller ID, rejecting PBX call.");

            ILogEx.RegisterDebugCode(
                LogCodes.DebugAcceptISDNCall,
                "Accepting ISDN call.");

            ILogEx.RegisterDebugCode(
                LogCodes.DebugISDNCallConnected,
                "ISDN call connected.");

            ILogEx.RegisterDebugCode(
                LogCodes.DebugISDNCallDisconnected,
                "ISDN call disconnected.");

            ILogEx.RegisterDebugCode(
                LogCodes.DebugISDNCallStateIncall,
                "ISDN call is in call.");

            // {0} takes one value, placed after "with state".
            ILogEx.RegisterDebugCode(
                LogCodes.DebugPBXCallCompleted,
                "PBX call completed with state {0}");

            ILogEx.RegisterDebugCode(
                LogCodes.DebugClosingCalls,
                "Closing calls.");

            ILogEx.RegisterDebugCode(
                LogCodes.DebugISDNCallHanngupProblem,
                "CAPI ISDN call didn't hang up cleanly.");

            ILogEx.RegisterDebugCode(
                LogCodes.DebugAssociatingISDNNumbers,
                "Associating ISDN numbers ({0}) with extensions ({1}).");

            // ISDNOnIncomingPhysicalConnection passes the calling number as {0}, or BLOCKED NUMBER
            // when it is empty, and the called number as {1}.
            ILogEx.RegisterDebugCode(
                LogCodes.DebugIncomingISDNCall,
                "Incoming ISDN call from {0} to {1}.");

            // Three placeholders, in text order: extension, phone number, destination.
            ILogEx.RegisterDebugCode(
                LogCodes.DebugOutgoingISDNCall,
                "Outgoing ISDN call from extension {0} with phone number {1} to {2}.");

            ILogEx.RegisterDebugCode(
                LogCodes.DebugIncomingPBXCall,
                "Incoming PBX call.");

            ILogEx.RegisterDebugCode(
                LogCodes.DebugConnectIncomingISDNCallWithExtension,
                "Connect ISDN incoming call with extension {0}.");

            // {0} is maxCalls and {1} is the source, ISDN or PBX; with maxCalls 3 and an ISDN call
            // the values are 3 and ISDN.
            ILogEx.RegisterDebugCode(
                LogCodes.DebugMaxcallLimitReached,
                "Maximum call limit {0} reached when called from {1}.");

            // {0}/{1} receive the live handler count and maxCalls, or the word Unlimited when
            // maxCalls is -1; a second handler on an unlimited line gives 2 and Unlimited.
            ILogEx.RegisterDebugCode(
                LogCodes.DebugCreatingCallHandler,
                "Creating call handler, line capacity {0}/{1}.");

            // Uses the same pair as the creating message, counted after the finished handler is
            // removed, so removing the only handler passes 0 as {0}.
            ILogEx.RegisterDebugCode(
                LogCodes.DebugRemoveCallHandler,
                "Removing call handler, line capacity {0}/{1}.");

            ILogEx.RegisterDebugCode(
                LogCodes.DebugAddDefaultProviderRule,
                "Add default provider rule.");

            ILogEx.RegisterDebugCode(
                LogCodes.DebugProviderRuleAdded,
                "Provider rule added.");

            ILogEx.RegisterDebugCode(
                LogCodes.DebugProviderRuleAddFailed,
                "Provider rule add failed.");

            ILogEx.RegisterDebugCode(
                LogCodes.DebugCannotFindISDNDevices,
                "Cannot find ISDN devices.");

            // {0} is placed at the start of the sentence, before "provider outbound rule".
            ILogEx.RegisterDebugCode(
                LogCodes.DebugEnbaleDisableOutbounRule,
                "{0} provider outbound rule.");

            ILogEx.RegisterDebugCode(
                LogCodes.DebugOutboundCallRuleEnableDisable,
                "Outbound call rule {0}.");

            // {0} takes one value placed after "not".
            ILogEx.RegisterDebugCode(
                LogCodes.DebugRuleNotexistNotEnabledDisabled,
                "Outbound call rule is not exist, so not {0}");

            ILogEx.RegisterDebugCode(
                LogCodes.DebugReceiveDTMF,
                "Received DTMF from PBX call.");

            // {0} takes one value placed after "Sending".
            ILogEx.RegisterDebugCode(
                LogCodes.DebugSendDTMFToISDNCall,
                "Sending {0} DTMF to ISDN call.");

            ILogEx.RegisterDebugCode(
                LogCodes.DebugPBXCallStateChanged,
                "PBX call state changed to {0}");

            ILogEx.RegisterDebugCode(
                LogCodes.DebugHangupPbxCall,
                "Hangup PBX call.");

            ILogEx.RegisterDebugCode(
                LogCodes.DebugHangupISDNCall,
                "Hangup ISDN call.");

            ILogEx.RegisterDebugCode(
                LogCodes.DebugCleaningUp,
                "Cleaning up.");

            ILogEx.RegisterDebugCode(
                LogCodes.DebugIncomingISDNCallsimple,
                "Incoming ISDN call.");

            ILogEx.RegisterDebugCode(
                LogCodes.DebugISDNHangup,
                "ISDN hangup.");

            ILogEx.RegisterDebugCode(
                LogCodes.DebugNotifyHandlers,
                "Notify handlers.");

            ILogEx.RegisterDebugCode(
                LogCodes.DebugHandlersNotified,
                "Handlers notified.");

            ILogEx.RegisterDebugCode(
                LogCodes.DebugNohandlerToNotify,
                "There aren't handlers to notify.");

            ILogEx.RegisterDebugCode(
                LogCodes.DebugUsingEchoTestHandler,
                "Using ISDN echo test handler.");

            ILogEx.RegisterWarnCode(
                LogCodes.WarnCallError,
                "PBX call error occured {0}, rejecting ISDN call.");

            // {0} is ISDN or PBX. ISDN refusals are answered Busy, while PBX refusals are rejected
            // once the call reaches Setup.
            ILogEx.RegisterWarnCode(
                LogCodes.WarnRejectingCall,
                "Rejecting {0} call.");

            ILogEx.RegisterWarnCode(
                LogCodes.WarnSendSkipSendBusy,
                "Skipping sending busy to ISDN.");

            ILogEx.RegisterWarnCode(
                LogCodes.WarnCannotAddExternalIDtoCallMap,
                "Cannot add external extension ID {0} to calling map.");

            ILogEx.RegisterWarnCode(
                LogCodes.WarnPhoneNumberDifferfromExtensionNum,
                "DID phone numbers and extensions count differ.");

            // Logged when the configured device string is null or empty, and the provider state
            // stays Init.
            ILogEx.RegisterWarnCode(
                LogCodes.WarnISDNDeviceNotSelected,
                "No ISDN device selected for provider.");

            // {0} is the configured device string that matched no controller ID.
            ILogEx.RegisterWarnCode(
                LogCodes.WarnSelectedISDNNotFound,
                "Selected CAPI controller {0} not found.");

            // {0} is the controller status, which was something other than Down.
            ILogEx.RegisterWarnCode(
                LogCodes.WarnCAPIAlreadyinUse,
                "CAPI controller is already in use, current status {0}.");

            ILogEx.RegisterWarnCode(
                LogCodes.WarnISDNPhoneNumberNotAssigned,
                "ISDN caller phone number {0} is not assigned to any extension");

            // Two placeholders follow "Extrainfo:", separated by a space.
            ILogEx.RegisterWarnCode(
                LogCodes.WarnCAPIDeviceRemoved,
                "ISDN CAPI device removed. Extrainfo: {0} {1}");

            ILogEx.RegisterWarnCode(
                LogCodes.WarnErrorPrepareRecoding,
                "Error during prepare recording: {0}");

            ILogEx.RegisterWarnCode(
                LogCodes.WarnErrorDuringConnectCalls,
                "Error during connect calls: {0}");

            // These two warn texts take no values.
            ILogEx.RegisterWarnCode(
                LogCodes.WarnClosingIsdnCall,
                "Closing ISDN call because of disconnected state when starting call handler.");

            ILogEx.RegisterWarnCode(
                LogCodes.WarnClosingPBXCall,
                "Closing PBX call because of ended state when starting call handler.");

            // The error texts from here through ErrorCannotRegisterGuiService take at most one
            // value each.
            ILogEx.RegisterErrorCode(
                LogCodes.ErrorInvalidPhoneNumber,
                "Invalid ISDN phone numbers string.");

            ILogEx.RegisterErrorCode(
                LogCodes.ErrorInvalidExtensionID,
                "Invalid extension IDs string.");

            ILogEx.RegisterErrorCode(
                LogCodes.ErrorInvalidCannotRemove,
                "Cannot remove ISDN provider from the system: {0}.");

            ILogEx.RegisterErrorCode(
                LogCodes.ErrorProviderModify,
                "Cannot modify ISDN provider configuration: {0}.");

            ILogEx.RegisterErrorCode(
                LogCodes.ErrorCannotAddProvider,
                "Cannot add ISDN provider to the system: {0}.");

            ILogEx.RegisterErrorCode(
                LogCodes.ErrorCannotRegisterGuiService,
                "Cannot register Gui service: {0}.");

            // Logged for any exception during CAPI setup, after which the provider is Failed.
            ILogEx.RegisterErrorCode(
                LogCodes.ErrorCannotInitializeCAPI,
                "Cannot initialize CAPI, maybe device is not connected.");

            // {0} is the message of the exception caught in CloseClientConnection.
            ILogEx.RegisterErrorCode(
                LogCodes.ErrorWhileClosingClientconnections,
                "Error occurred while trying to close client connections. Error: {0}");
        }
    }
}
