/*
 * Registers the message text for each of the plugin's log codes with the shared logging extension,
 * at info, error or debug level. Placeholders such as {0} are filled in order by the arguments
 * passed when a code is logged.
 */
using GarmeNia;

namespace VoIPProviderPlugin.Log
{
    class LogMessageSource
    {
        public static void RegisterLogCodes()
        {
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceIntializing, "VoIPProvider initializing...");
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceIntialized, "VoIPProvider initialized.");
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceStarting, "VoIPProvider service starting...");
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceStarted, "VoIPProvider service started.");
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceStopping, "VoIPProvider service stopping...");
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceStopped, "VoIPProvider service stopped.");
            // PBXEventListener passes the line's extension ID, the dialed number and the caller ID
            // in that order, so the CallID slot shows the caller ID value.
            ILogEx.RegisterInfoCode(LogCodes.InfoIncomingCall, "Incoming call from {0}. Dialed number \"{1}\". CallID \"{2}\". ");
            ILogEx.RegisterInfoCode(LogCodes.InfoCallsConnected, "Calls connected.");
            ILogEx.RegisterInfoCode(LogCodes.InfoClosingActiveProviderCall, "Closing active provider call.");
            ILogEx.RegisterInfoCode(LogCodes.InfoOutgoingCallFromExtension, "Outgoing call from extension {0} over {1}. Caller id: {2}. Dialed number: {3}.");
            ILogEx.RegisterInfoCode(LogCodes.InfoCallingOutAs, "Calling out {0} with {1} as {2}.");
            ILogEx.RegisterInfoCode(LogCodes.InfoActivatingProvider, "Activating provider.");
            // This message takes the wait in minutes; the two re-register timer messages further
            // down take seconds.
            ILogEx.RegisterInfoCode(LogCodes.InfoTryingToRegisterAfter, "Trying to reregister after {0} minute.");
            ILogEx.RegisterInfoCode(LogCodes.InfoVoipProviderRegistered, "VoIP provider {0} registered.");
            ILogEx.RegisterInfoCode(LogCodes.InfoVoipProviderInitNoReg, "VoIP provider {0} initialized (without registration).");
            // The message opens with {0}, so the first argument is the leading word; the next
            // three form user@host and the authentication name.
            ILogEx.RegisterInfoCode(LogCodes.InfoRegisterInfo, "{0} {1}@{2} with {3} authentication name.");
            ILogEx.RegisterInfoCode(LogCodes.InfoDeactivatingProvider, "Deactivating provider.");
            ILogEx.RegisterInfoCode(LogCodes.InfoProviderUnregistered, "VoIP provider unregistered.");
            ILogEx.RegisterInfoCode(LogCodes.InfoReregisterTimerStart, "Trying to re-register after {0} second(s).");
            ILogEx.RegisterInfoCode(LogCodes.InfoMaxCallLimitreached, "Maximum call limit {0} reached when called from PBX.");
            ILogEx.RegisterInfoCode(LogCodes.InfoProviderDisabled, "Provider {0} disabled.");
            ILogEx.RegisterInfoCode(LogCodes.InfoAddProviderWithRemoteAccount, "Adding provider {0} with remote account {1} on {2}");
            ILogEx.RegisterInfoCode(LogCodes.InfoModifyProvider, "Modifying provider {0}");
            ILogEx.RegisterInfoCode(LogCodes.InfoRemovedProvider, "Removed provider {0}.");
            // Each error-level code takes a single detail string in {0}.
            ILogEx.RegisterErrorCode(LogCodes.ErrorAtGUISericeRegistration, "Error occurred while trying to register VoIPProvider GUI service: {0}");
            ILogEx.RegisterErrorCode(LogCodes.ErrorWhileRemovingExtension, "Error occured while trying to remove VoIPProvider extension: {0}");
            ILogEx.RegisterErrorCode(LogCodes.ErrorWhileModifyingExtension, "Error occured while trying to modify VoIPProvider extension: {0}");
            // Debug-level codes start here; they cover ID mapping, outbound rule handling and SIP
            // message traffic.
            ILogEx.RegisterDebugCode(LogCodes.DebugDIDListNotContainsExtension, "Extension {0} is not in DID list, using primary phone number.");
            ILogEx.RegisterDebugCode(LogCodes.DebugAssociatingIDs, "Associating external extension IDs ({0}) with internal extension IDs ({1}).");
            ILogEx.RegisterDebugCode(LogCodes.DebugCannotAddExtIdToMap, "Cannot add external extension ID {0} to calling map.");
            ILogEx.RegisterDebugCode(LogCodes.DebugAudioNotSupportInCall, "Audio is not supported in call.");
            ILogEx.RegisterDebugCode(LogCodes.DebugAddDefaultProviderRule, "Add default provider rule.");
            ILogEx.RegisterDebugCode(LogCodes.DebugProviderRuleAdded, "Provider rule added.");
            ILogEx.RegisterDebugCode(LogCodes.DebugProviderRuleAddFailed, "Provider rule add failed.");
            // {0} opens the sentence, so the argument is the action word itself.
            ILogEx.RegisterDebugCode(LogCodes.DebugEnableDisableOutboundRule, "{0} provider outbound rule.");
            ILogEx.RegisterDebugCode(LogCodes.DebugOutboundCallRuleEnableDisable, "Outbound call rule {0}.");
            ILogEx.RegisterDebugCode(LogCodes.DebugRuleNotexistNotEnabledDisabled, "Outbound call rule is not exist, so not {0}");
            // Both SIP message codes use one slot for the message content.
            ILogEx.RegisterDebugCode(LogCodes.DebugSIPMessageReceived, "SIP message received: {0}");
            ILogEx.RegisterDebugCode(LogCodes.DebugSIPMessageSent, "SIP message sent: {0}");
            // These codes follow the debug ones but are registered at info level. The level comes
            // from which Register method is called, not from position or code name.
            ILogEx.RegisterInfoCode(LogCodes.InfoStateChanged, "{0} state has changed to: {1}.");
            // Like InfoStateChanged, with a third slot in parentheses after the new state.
            ILogEx.RegisterInfoCode(LogCodes.ErrorOccurred,"{0} state has changed to: {1}({2}).");
            // Takes the wait in seconds, like InfoReregisterTimerStart.
            ILogEx.RegisterInfoCode(LogCodes.INFO_REREGISTER_TIMER, "Trying to re-register after {0} seconds.");
        }
    }
}
