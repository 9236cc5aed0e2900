/*
 * Loads the message templates for the PBX log codes into the shared ILogEx registry, at most once.
 * RegisterCodes is the only entry point: a static lock and flag let the first call through and
 * turn every later call into an immediate return. Past that gate, the method pairs each
 * PBXLogCodes constant with its template text and hands the pair to one of four ILogEx methods by
 * level: info, warn, error or debug. Templates use numbered placeholders, so code that logs a
 * given code must supply its arguments by those index positions, not by where they appear in the
 * text.
 */
using GarmeNia;

namespace VeltaBex.Log
{
    /// <summary>
    /// Registers log message source to the globar ILogEx interface
    /// </summary>
    public class LogMessageSource
    {
        /// <summary>
        /// Private monitor object used only to guard the test-and-set of the registered flag below.
        /// Because it is private and static, no outside code can lock on it and block registration.
        /// </summary>
        private static object locker = new object();
        /// <summary>
        /// Starts false as the default for a static bool. It is set to true in one place and never
        /// cleared in this class, so the registration block can run at most once for the lifetime
        /// of these statics.
        /// </summary>
        private static bool registered;
        /// <summary>
        /// Registers log error and info codes to global ILogEx
        /// </summary>
        public static void RegisterCodes()
        {
            // The lock covers only the check and the update of the flag, not the ILogEx calls.
            // Exactly one caller can see the flag as false and go on to the registration calls.
            // Any caller that enters afterwards takes the early return.
            lock (locker)
            {
                // Makes repeated calls harmless. A startup path can call RegisterCodes without
                // knowing whether another component already did, and no code gets registered a
                // second time.
                if (registered)
                    return;
                // The flag is set before the first ILogEx call. If any registration below throws,
                // the flag stays true, and later calls return at the check above without
                // registering the remaining codes.
                registered = true;
            }
            // The service lifecycle templates take one argument, {0}, which is placed in front of
            // the word "service". For example, passing "Music on hold" to InfoServiceStarting
            // yields "Music on hold service starting...".
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoServiceIntializing, "{0} service initializing...");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoServiceIntialized, "{0} service initialized.");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoServiceStarting, "{0} service starting...");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoServiceStarted, "{0}  service started.");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoServiceStopping, "{0} service stopping...");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoServiceStopped, "{0} service stopped.");


            // The order of arguments follows the text: {0} is the minimum port and {1} is the
            // maximum port. Swapping them would produce a message with reversed bounds and no
            // error.
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoPbxInitialized, "PBX initialized. MinPort: {0}, maxPort: {1}.");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoSendingMessage, "Sending message to {0}.");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoRingTimeElapsed, "Ring time {0} elapsed, hang up {1}.");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoNoMoreMembersInGroup, "No more members to call from group {0}.");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoExtensionNotFoundInGroup, "Extension member {0} cannot be found in group {1}.");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoCallerCancel, "Caller cancelled the call.");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoNoMembersAnswered, "No members answered to call from group {0}.");
            // The placeholders appear out of order here. The text shows {1} first and {0} second.
            // For example, with arguments ("Sales", "201") the message reads "Member(201) answered
            // to call in group Sales." The group still goes in position 0.
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoMemberAnsweredInGroup, "Member({1}) answered to call in group {0}.");
            // The group and call queue templates take three arguments: the name as {0}, the dialed
            // numbers as {1}, and a third value in parentheses as {2}. The removal template two
            // lines below takes only the first two.
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoAddGroups, "Adding group {0} with dialed numbers {1} ({2}).");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoAddCallQueue, "Adding call queue {0} with dialed numbers {1} ({2}).");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoModifyGroups, "Ringing group {0} configuration modified.");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoRemoveGroup, "Removing ringing group {0} with dialed numbers {1}.");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoUserAddRingingGroup, "User ({0}) ringing group ({1}) added to PBX.");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoRemoveUserRingingGroup, "Removed user ({0}) ringing group ({1}) from PBX.");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoExtensionDisabled, "Extension {0} is disabled.");
            // Here too {1} comes before {0} in the text. With arguments ("1001", "SIP extension")
            // the message is "SIP extension phone number: 1001". The number is argument 0 and the
            // label is argument 1. The next three extension templates keep the same order.
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoExtensionAdded, "{1} phone number: {0}");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoExtensionRemoved, "{1} with phone number {0} is removed.");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoExtensionRemovedWithRules, "{1} with phone number {0} is removed with corresponding dial plan rules.");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoExtensionModified, "{1} with phone number {0} is modified.");
            // Both parts of this message come from the arguments: {0} is the subject and {1} the
            // state word. For example, ("Extension 1001", "disabled") gives "Extension 1001 is
            // disabled."
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoExtensionEnabled_Disabled, "{0} is {1}.");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoCreatingSIPExtBackup, "Creating sip extension backup.");
            // The registration templates wrap some fields in brackets. Each {n} must match the
            // argument position. InfoRegistrationAccepted expects five arguments, indices 0 to 4,
            // ending with the bindings value.
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoRegisterRequestReceived, "Register request received. Username: {0} (remote address: {1}). [contact: {2}].");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoExtensionNotFound, "Extension not found. Username: {0}, [contact: {1}].");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoRegistrationAccepted, "Registration accepted. Username: {0} [contact: {1}, expires: {2}, transport type: {3}]. Bindings: {4}.");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoRegistrationTimedOut, "Registration timed out. Username: {0} [contact:{1}]. Bindings: {2}.");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoUnregisterAccepted, "Unregister accepted [{0}@{1}], contact: {2}, transport type: {3}. Bindings: {4}");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoAuthRequested, "Authentication requested. ({0})");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoAccessGrantedForUser, "Access granted for user {0}.");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoSetListenedAddress, "PBX listened address: {0}, port: {1}, transport Type: {2}.");
            // The count goes in directly, so ("3") gives "Dropping 3 active calls". There is no
            // plural handling, so a count of 1 still reads "active calls".
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoDroppingCalls, "Dropping {0} active calls");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoCheckingPortRange, "Checking PBX port range.");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoCheckingListenedAddress, "Checking listened PBX address.");
            // The incoming and outgoing call templates share the call id as {0}. The failed
            // variants add a reason in their last position: {4} for the two failure templates on
            // the following lines.
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoIncomingCall, "Incoming call received. Call id: {0}, source: {1}, caller id: {2}, dialed number: {3}.");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoOutgoingCall, "Outgoing call started. Call id: {0}, caller: id {1}, dialed number: {2}.");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoOutgoingCallFailed, "Outgoing call failed. Call id: {0}, caller id: {1}, dialed number: {2}, destination: {3}, reason: {4}.");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoIncomingCallFailed, "Incoming call failed. Call id: {0}, source: {1}, caller id: {2}, dialed number: {3}, reason: {4}.");
            // Call established takes six arguments, indices 0 to 5, ending with the ring duration.
            // Call completed on the next line extends the same layout with talk duration {6} and
            // reason {7}, for eight in all.
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoCallEstablished, "Call established. Call id: {0}, source: {1}, caller id: {2}, dialed number: {3}, destination: {4}, ring duration: {5}.");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoCallCompleted, "Call completed. Call id: {0}, source: {1}, caller id: {2}, dialed number: {3}, destination: {4}, ring duration: {5}, talk duration: {6}, reason: {7}");
            // {1} and {2} carry the route parameters and the rule text as given. The template adds
            // only the surrounding wording.
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoCallRouted, "Call {0} is being routed by the following rule. Route params: {1}. Rule: {2}.");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoNetworkStateChanged, "Network state changed while Ozeki PhoneSystem was not offline ({0})");
            ILogEx.RegisterInfoCode(PBXLogCodes.ErrorFailedAtAddressChangeChecking, "Error occurred while trying to check offline networkstate changes: {0}");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoCallRecordingStated, "{0} recording rule started to record the following call session {1} ");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoDialplanAllPrefixUsed, "All auto prefix number is reserved in the  auto prefix range.");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoDialplanAutoInBoundRCreated, "Outside line auto inbound dialplan rule created.");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoDialplanCreateAutoWithPrefix, "Creating outside line dialplan auto rule for {0} with auto prefixing.");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoTooMuchDefaultRuleWithAutoPrefix, "Too much outside line has default outbound rule, rule was not created.");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoCreateOutSidelineAutoRulewithprefix, "Creating outside line dialplan auto rule with prefix {0}");
            // This code is registered at warn level even though it sits among info registrations.
            // The level comes from the Register method called, not from its place in the list.
            ILogEx.RegisterWarnCode(PBXLogCodes.WarnDialplanAutoCannotCreate, "Outside line auto inbound dialplan rule cannot be added to config store");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoDestinationDisconnect, "Rule destination disconnects call");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoSIPConfigAdded, "SIP extension added to configuration. Username: {0} ");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoSIPConfigRemoved, "SIP extension removed from configuration. Username: {0} ");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoSIPConfigUpdated, "Configuration updated for SIP extension {0}");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoSIPInstalled, "Successfully installed SIP extension {0}");


            // The error-level registrations start here. Some error templates have no placeholder
            // at all, such as ErrorCannotWriteLoggerConfigFile, and their text is fixed.
            ILogEx.RegisterErrorCode(PBXLogCodes.ERROR_INVALID_ADDRESS, "Invalid local address to listen, reason: {0}.");
            ILogEx.RegisterErrorCode(PBXLogCodes.ERROR_UNCONFIGURED_SIP_ACCOUNT, "Unconfigured SIP account, username {0}.");
            ILogEx.RegisterErrorCode(PBXLogCodes.ERROR_SIP_BAD_PASSWORD, "SIP authentication failed, bad password for username {0}.");
            ILogEx.RegisterErrorCode(PBXLogCodes.ERROR_MUSIC_ON_HOLD_MISSING, "Music on hold file {0} missing.");
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorCannotReadLoggerConfigFile, "Could not read logger config file, {0}");
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorCannotWriteLoggerConfigFile, "Logger config file could not be written!");
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorCannotInitializeSqlLite, "Cannot initialize SQLite library, log reading will not work.");
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorAtGUISericeRegistration, "Error occurred while trying to register {0} GUI service: {1}");
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorMatchSource, "Error occurred while trying to match source: {0}");

            // The warn group covers the dial plan matching outcomes, delivery failures and
            // configuration fallbacks. WARN_DESTINATION_MISSING takes the rule order as {0}.
            ILogEx.RegisterWarnCode(PBXLogCodes.WARN_SOURCE_MATCH, "Source matching failed.");
            ILogEx.RegisterWarnCode(PBXLogCodes.WARN_DIALED_MATCH, "Dialed number matching failed.");
            ILogEx.RegisterWarnCode(PBXLogCodes.WARN_DIALED_MANIPULATION, "Dialed number manipulation failed.");
            ILogEx.RegisterWarnCode(PBXLogCodes.WARN_CONDITION_NO_RULES_MATCH, "No rules with matching conditions for incoming call.");
            ILogEx.RegisterWarnCode(PBXLogCodes.WARN_DIALED_OR_SOURCE_NO_RULES_MATCH, "No rules with matching dialed or source for incoming call.");
            ILogEx.RegisterWarnCode(PBXLogCodes.WARN_DESTINATION_MISSING, "Destination missing for rule with order {0}.");
            ILogEx.RegisterWarnCode(PBXLogCodes.WarnExtensionCannotCalled, "Extension {0} cannot called. Reason: {1}.");
            ILogEx.RegisterWarnCode(PBXLogCodes.WarnCannotGetLogEntries, "Cannot get log entries: {0}.");
            ILogEx.RegisterWarnCode(PBXLogCodes.WarnFailedToPlayWav, "Failed to play WAV file: {0}.");
            ILogEx.RegisterWarnCode(PBXLogCodes.WarnDestinationNotFound, "No destination found, message delivering failed.");
            ILogEx.RegisterWarnCode(PBXLogCodes.WarnMaxHopCountReached, "Maximum hop count reached, message delivering failed");
            ILogEx.RegisterWarnCode(PBXLogCodes.WarnNoOneWasCalledfromGroup, "No one was called from group {0}.");
            // Only the rejected bounds are placeholders, {0} and {1}. The fallback range in the
            // sentence is literal text. For example, ("70000", "80000") renders "Invalid PBX port
            // range 70000 - 80000." followed by the fixed restore clause.
            ILogEx.RegisterWarnCode(PBXLogCodes.WarnInvalidPortRange, "Invalid PBX port range {0} - {1}. PBX port range has been restored to default value 5000 - 10000.");
            ILogEx.RegisterWarnCode(PBXLogCodes.WarnInvalidListenedAddrRemoveConfig, "Listened PBX address is not valid {0}. Listened address has been removed from configuration.");
            // This message takes no arguments. The fallback interface, transport and port it names
            // are fixed text in the template.
            ILogEx.RegisterWarnCode(PBXLogCodes.WarnNoListenAddr, "No valid listened PBX address found. Listening on all interface on port UDP 5060.");
            ILogEx.RegisterWarnCode(PBXLogCodes.WarnAttachFileToEmailFailed, "Attach file to email failed ({0})");

            // The two routing debug templates describe a route as an arrow chain. The short form
            // takes two arguments and ends in the literal EndCall. The long form takes five, with
            // the values at {1} and {4} shown in parentheses.
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugRoutingCall, "Routing call [ {0} => {1} => EndCall ].");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugRoutingCallMoreInfo, "Routing call [ {0} ({1}) => {2} => {3} ({4}) ].");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugNoRuleWithMatchingSource, "No rule with matching source or recipient, using default rule.");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugNoRuleWithMatchingOptionalConditions, "No rule with matching optional conditions, using default rule.");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugGetLogAvarageTime, "Get log entries average time {0} ms.");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugPickUphandlerRemoved, "Pickup handler removed.");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugCallReceived, "Call received.");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugPickingUpCall, "Picking up call from {0}.");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugFinishPickUpSession, "Finish call picker session with {0}.");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugPlayingSoundfile, "Playing sound file: {0}, length: {1}, repeat: {2}.");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugMaxSoundLengthReached, "Maximum sound length reached.");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugIncallStatStreaming, "State is in call, starts streaming.");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugStartPlaybackTimer, "Starting playback timer.");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugWaitforInCall, "Wait for in call state to start playing.");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugStoppingPlayback, "Stopping playback for {0}.");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugRemovingPlaybackSession, "Removing playback session.");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugSessionEndedRemoved, "Session ended, playback stopped and session removed.");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugPlayintText, "Playing text: {0}.");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugMessageReceivedFrom, "Message received from extension {0}, sender {1}, recipient {2}.");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugNonExistingRecipientExtension, "Non-existing recipient extension {0}.");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugGotRecipientSendingVia, "Got recipient {0} from message routing provider, sending via {1}.");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugStartToCallGroup, "Start to call group {0} with '{1}' ringing strategy.");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugReStartToCallGroup, "Starting the next call queue round in {0}.");
            // The index order differs from the text: {2}, the child call, appears before {1}, the
            // error. The arguments must be passed as group, error, child call.
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugGroupchildCallError, "Group {0} child call({2}) state error occurred: {1}.");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugGroupChildCallAlreadyRemoved, "Group {0} child call {1} already removed.");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugOutgoingCallFinished, "Outgoing call {0} finished {1}.");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugHangingUpChildCall, "Hanging up child call {0}.");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugIncomingCallEnded, "Incoming call {0} ended with '{1}' state.");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugHangingUpIncomingCall, "Hanging up incoming call {0}.");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugChildCallsCleared, "Child calls collection cleared.");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugGroupChildCallStateChanged, "Group {0} child call {1} state changed to {2}.");
            // The same wording as DebugChildCallsCollectionCleared above, with a {0} prefix that
            // identifies the owner of the collection.
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugdChildCallsCollectionCleared, "{0} - Child calls collection cleared.");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugRootCallStateChanged, "Group {0} root call state changed to {1}.");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugdGroupCallSucceeded, "Group {0} call succeeded.");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugCallHandlerRemoved, "Call handler removed.");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugExtensionFoundInConfigStore, "Extension {0} was found in config store.");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugExCreatedInLearningMode, "Extension {0} created because of learning mode is enabled.");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugExtNotFoundAndLearningModeDisabled, "Extension {0} cannot be found in config store, and learning mode is disabled");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugRotateSqlLiteLogFile, "Rotate SQLite log file at {0}.");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugRotationNotNeeded, "No need to rotate log database, length is {0}.");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugLogRotationSuccessful, "Database log successfully rotated in {0} seconds.");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugLogRotationFailed, "SQLite log rotation failed: {0}.");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugDialing, "Dialing from {0} to {1}.");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugDialerHandlerRemovd, "Dialer handler removed.");
            // The embedded \r\n puts the SIP message text, the last argument, on its own line
            // under the header. The "To" and "From" variants add the address as {0} and a second
            // value in parentheses as {1}.
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugOutSIPMsgSent, "Outgoing SIP message sent:\r\n{0}");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugOutSIPMsgSentTo, "Outgoing SIP message sent to {0} ({1}):\r\n{2}");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugInSIPMsgReceived, "Incoming SIP message received:\r\n{0}");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugInSIPMsgReceivedFrom, "Incoming SIP message received from {0} ({1}):\r\n{2}");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugDialedManupulation, "Dialed manipulation: {0}");
            // Logged at debug level, while InfoExtensionDisabled above covers the same condition
            // at info level. The two codes are separate and each has its own template.
            ILogEx.RegisterDebugCode(PBXLogCodes.DEBUG_EXTENSION_DISABLED, "Extension {0} trying to register, but it's disabled.");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugWaitForListenAddress, "Waiting for PBX listened address {0} to be reachable.");

            // The music on hold lifecycle and group call stop reasons are registered here. These
            // templates take the extension id as {0}.
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoStartingMusicOnHoldService, "Starting music on hold service");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoMusicOnHoldServiceStarted, "Music on hold service started");
            // The wait limit, {1}, is printed in front of the extension id, {0}. For example,
            // ("7", "120") gives "...wait time(120 sec) of extension(Id: 7) is earned."
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoCallQueueStoppped_MaximumQueueWaitTimeEarned, "Group call cycle has stopped. The maximum call queue wait time({1} sec) of extension(Id: {0}) is earned.");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoGroupStoppped_MemberAnswered, "Group call cycle has stopped. In extension(Id: {0}) a member answered to call.");
            // The caller is argument 1 and the extension id is argument 0, even though the
            // extension appears first in the text.
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoGroupStoppped_CallerHungUp, "Group call cycle has stopped. In extension(Id: {0}) the caller({1}) hanged up the line.");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoRingGroupStoppped_NobodyAnswer, "Group call cycle has stopped. Nobody answered the call in extension(Id: {0}).");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoSendingEmailSuccess, "'{0}' recording rule has sucessfully sent call recording notification email to {1}.");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoSaveRecordingTo, "Recoring rule is saving call session '{0}' to the following path {1}.");

            // Music on hold errors. The two "NativeError" codes take no arguments. The start and
            // stop stream templates take a single {0}.
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorFailedToStartMusicOnHoldService, "Error occurred while starting music on hold service: {0}");
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorCouldNotCreatePlayer, "Music on hold service couldn't create player for session: {0}");
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorCouldNotDisposePlayer, "Music on hold service couldn't dispose player: {0}");
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorStopMusicOnHoldService, "Error occurred while stopping music on hold service: {0}");
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorCouldNotChangeMusicOnHoldState, "Error occurred while changing music on hold service state: {0}");
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorCouldNotChangeMusicOnHoldStateNativeError, "Native error occurred while changing music on hold service state.");
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorStartStreamingNativeError, "(MOH) Native error occurred while starting stream.");
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorStopStreamingNativeError, "(MOH) Native error occurred while stopping stream.");
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorStartStreaming, "(MOH) Start stream error: {0}.");
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorStopStreaming, "(MOH) Stop stream error: {0}.");

            // Recording and audio handler errors. Most take one {0} that carries the error detail.
            // The two create-directory path variants have fixed text with no argument.
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorGetFiles, "Could not retrieve files: {0}.");
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorRetrievingRecordings, "Error occurred while retrieving recordings: {0}.");
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorStopRecording, "Stop recording error: {0}.");
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorCreateDirectoryInvalidPathChar, "Directory name contains invalid character");
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorCreateDirectory, "Create directory error: {0}.");
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorStartingCallRecording, "Error starting call recording: {0}.");
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorCreateDirectoryEmptyOrNullPath, "Create directory error because path is null or empty.");
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorShouldRecordSession, "Error occurred during the determination of recording is required or not: {0}.");
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorDeleteRecordingFile, "Error while deleting recording file: {0}.");
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorFormatingSIPAddressToName, "Error formatting SIP address to name: {0}.");
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorConnectAudioSender, "Error connecting sender audio handler: {0}.");
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorDisconnectAudioSender, "Error disconnecting sender audio handler: {0}.");
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorStartingTextToSpeech, "Error starting text to speech: {0}.");
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorStartingStreamPlayback, "Error starting stream playback: {0}.");
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorConnectAudioReceiver, "Error connecting receiver audio handler: {0}.");
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorDisconnectAudioReceiver, "Error disconnecting receiver audio handler: {0}.");

            // Errors raised by the recording rules take the rule name in quotes as {0}. The start
            // variant needs three arguments, ending with the error as {2}.
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorStartingRecording, "Error occurred while '{0}' recording rule was starting to record the following call session: {1}. Error: {2}");
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorStoppingRecording, "Error occurred while '{0}' recording rule was stopping the recording: {1}.");
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorWriteFile, "File creation error. Unable to save file on the following directory {0}. Error: {1}");
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorSendingEmail, "Error occurred while '{0}' recording rule was trying to send an e-mail to {1}.");
            // FTP upload messages. ErrorUploadingFile names the server as {0} and the error as
            // {1}, while the two FTPError variants take only the error.
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorUploadingFile, "Error occurred while uploading file to {0} FTP server: {1}.");
            // This is an info code placed among the upload errors. Its level comes from
            // RegisterInfoCode. It takes a status value as {0} and a second value in parentheses
            // as {1}.
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoFTPStatus, "FTP status: {0} ({1}).");
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorFTPError, "Error occurred while uploading file to FTP server: {0}.");
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorFTPGeneralError, "General error occurred while uploading file to FTP server: {0}.");
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorAddingResendObjectConfig, "Couldn't add object to collection: {0}.");
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorWhenUploading, "Error occurred during upload: {0}.");
            

            // Notification messages alternate between info and error registrations. The info codes
            // record arrival, routing and queueing. The error codes record send and call creation
            // failures.
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoNotificationMessageArrived, "Notification message arrived: {0}.");
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorSendNotificationsImmediately, "Error occurred while sending notification: {0}.");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoNotificationMessageRouted, "Notification {0} routed with following content: {1}.");
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorNotificationCallCantRouted, "Call error occurred at call notification: {0}.");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoNotificationMessageQueued, "Notification message has been queued: {0}.");
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorNotificationCallCantCreateOutgoingCall, "Call notification could not create call: {0}.");
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorCallNotificationCallIsNull, "Call notification outgoing call cannot be created.");
            
            
            // Country code parsing errors. In ErrorPreparingPhoneNumMatching the phone number is
            // {1} and the error is {0}, so the arguments go in as error first, then number.
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorNoHomeCountryFound, "No home country settings found. Country code parsing will not work properly.");
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorInitCountryCodeParser, "Error occured while initiating the country code parser: {0}");
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorCountryCodeDatabaseCreation, "Error occured during country code database creation: {0}");
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorPreparingPhoneNumMatching, "Error occured while preparing the phone number {1} for country code matching: {0}");
            
            // SIP extension security events. The counters, blocks and blacklist changes mostly
            // take a single {0}. The authentication failure and unanswered challenge templates add
            // a value in parentheses as {0} and put the detail at {1}.
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugSIPExtensionSecurityStatisticsRemoved, "SIP Extension security statistics removed: {0}.");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoSIPExtensionAuthenticationFailed, "SIP Extension authentication failed ({0}): {1}.");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoSIPExtensionClearAuthenticationFailed, "SIP Extension authentication failed reseted: {0}.");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoSIPExtensionUnansweredChallengeRequest, "SIP Extension unanswered challenge request ({0}): {1}.");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoSIPExtensionClearUnansweredChallengeRequest, "SIP Extension unanswered challenge request reseted: {0}.");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugSIPExtensionIsBlocked, "SIP Extension's IP address is blocked: {0}");
            ILogEx.RegisterDebugCode(PBXLogCodes.DebugSIPExtensionSecurityStatisticsCreated, "SIP Extension security statistics created: {0}.");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoSIPExtensionBlackListEntryCreatedAutomatically, "SIP Extension blacklist entry created automatically: {0}.");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoSIPExtensionBlackListEntryDeletedAutomatically, "SIP Extension blacklist entry deleted automatically: {0}.");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoSIPSecurityServiceStarted, "SIP security service started.");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoSIPSecurityServiceStopped, "SIP security service stopped.");
            // The IP address is {0} and the username is {1}, which matches their order in the
            // text.
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoFailedLoginAttempt, "Failed login attempts exceeded the security setting from IP address {0} with the following username: {1}.");

            // for ApiExtension
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoApiExtensionConnect, "Client connected to API extension");
            // The API extension connect and disconnect messages take no arguments. The message and
            // call templates take sender and recipient, or dialed number, with an optional
            // time-like third value {2}.
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoApiExtensionDisconnect, "Client disconnected from API extension");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoApiExtensionIncomingMessage, "Incoming message from {0} to {1}");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoApiExtensionIncomingSubmitMessage, "Incoming delivery report is {0}");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoApiExtensionOutgoingMessage, "Outgoing message from {0} to {1} at {2}");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoApiExtensionOutgoingCall, "Outgoing call from {0} with dialed number {1} at {2}");
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoApiExtensionIncomingCall, "Incoming call from {0} with dialed number {1}");
            ILogEx.RegisterWarnCode(PBXLogCodes.WarnApiExtensionSendMessageFailed, "Failed to send message, destination not found");
            // The template text starts with a space, so the rendered message also starts with one.
            // {0} is the response and {1} is the web server.
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoUploadingFileToWebServer, " Response received: {0}, from web server: {1}.");
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorUploadingFileToWebServer, "Error occurred while uploading file: {0}, at web server: {1}.");

            // A catch-all error template whose only argument, {0}, carries the error detail.
            ILogEx.RegisterErrorCode(PBXLogCodes.ErrorUnexpectedErrorOnSessionNotificationHub, "Unexpected error occurred: {0}");

            // All three placeholders are out of text order. {2} is the caller ID and comes first,
            // then {0} is the replaced value and {1} the replacement. For example, ("Unknown",
            // "Alice", "+361234") reads "Addressbook contact found for caller ID +361234.
            // Replacing Unknown to Alice."
            ILogEx.RegisterInfoCode(PBXLogCodes.InfoAddressbookReplacingCallerId, "Addressbook contact found for caller ID {2}. Replacing {0} to {1}.");
        }
    }
}
