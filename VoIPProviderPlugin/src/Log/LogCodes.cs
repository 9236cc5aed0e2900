/*
 * Enumerates the numeric codes passed to LogWithCode by the provider service and the outside line
 * to pick which message is logged.
 */
namespace VoIPProviderPlugin.Log
{
    enum LogCodes
    {
        /// <summary>
        /// Only the first member is pinned, at 21000, and each later member takes the previous
        /// value plus one, so InfoServiceStopping is 21001; adding or removing a member anywhere
        /// before the end renumbers every member after it.
        /// </summary>
        InfoServiceStarting = 21000,
        InfoServiceStopping,
        InfoServiceStarted,
        InfoServiceStopped,
        InfoIncomingCall,
        InfoReregisterTimerStart,

        InfoCallsConnected,
        InfoClosingActiveProviderCall,
        DebugDIDListNotContainsExtension,
        InfoOutgoingCallFromExtension,
        InfoCallingOutAs,
        InfoActivatingProvider,
        DebugAssociatingIDs,
        DebugCannotAddExtIdToMap,
        InfoTryingToRegisterAfter,
        InfoVoipProviderRegistered,
        InfoRegisterInfo,
        InfoDeactivatingProvider,
        InfoProviderUnregistered,
        DebugAudioNotSupportInCall,
        ErrorMissingParameterToCreateCall,
        InfoMaxCallLimitreached,

        InfoProviderDisabled,
        InfoAddProviderWithRemoteAccount,

        InfoRemovedProvider,
        InfoServiceIntializing,
        InfoServiceIntialized,

        DebugAddDefaultProviderRule,
        DebugProviderRuleAdded,
        DebugProviderRuleAddFailed,

        DebugEnableDisableOutboundRule,
        DebugOutboundCallRuleEnableDisable,
        DebugRuleNotexistNotEnabledDisabled,

        ErrorAtGUISericeRegistration,

        ErrorWhileRemovingExtension,

        InfoModifyProvider,//Extension recreated
        ErrorWhileModifyingExtension,
        InfoVoipProviderInitNoReg,
        DebugSIPMessageSent,
        DebugSIPMessageReceived,
        InfoStateChanged,
        ErrorOccurred,
        /// <summary>
        /// Logged with the retry interval in seconds when the registration retry timer is started.
        /// </summary>
        INFO_REREGISTER_TIMER
    }
}
