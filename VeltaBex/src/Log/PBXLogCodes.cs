/*
 * Assigns one numeric code to each log event, in a single int sequence that starts at 10000.
 * Counting explicit and implicit values together, the sequence runs up to 10340 with no gap and no
 * repeat. C# numbers a member that has no initializer as the previous member plus one, so many
 * explicit values here only restate that count and pin the block above them to a fixed length. The
 * compiler accepts two members with the same value, so a miscount shows up as two names sharing
 * one code rather than as a build error. The #region blocks only group lines and set no value.
 */
namespace VeltaBex.Log
{
    /// <summary>
    /// Every log except for the DEBUG level log messages will have a code.
    /// </summary>
    public enum PBXLogCodes
    {
        #region ERROR LOGS
        #region Routing Related
        /// <summary>
        /// Codes run without gaps from 10000 to 10214. Each explicit value below equals what
        /// implicit numbering would give at that point, so the sequence stays contiguous. The
        /// numbers live in the enum's position, not in the region names.
        /// </summary>
        ERROR_INVALID_ADDRESS = 10000,
        /// <summary>
        /// Implicit 10001, one above ERROR_INVALID_ADDRESS; ERROR_SIP_BAD_PASSWORD follows as
        /// 10002.
        /// </summary>
        ERROR_UNCONFIGURED_SIP_ACCOUNT,
        ERROR_SIP_BAD_PASSWORD,
        #endregion
        #region MusicOnHold Service
        /// <summary>
        /// 10003, the last of the four error codes; the WARN region resumes at an explicit 10004.
        /// </summary>
        ERROR_MUSIC_ON_HOLD_MISSING,
        #endregion
        #endregion

        #region WARN LOGS
        #region Routing Related
        /// <summary>
        /// Explicit, but it also equals the implicit next value after the four error codes
        /// (10000-10003). Inserting a member above this line would now cause a duplicate value, not
        /// a shift.
        /// </summary>
        WARN_SOURCE_MATCH=10004,
        WARN_DIALED_MATCH,
        WARN_DIALED_MANIPULATION,
        WARN_CONDITION_NO_RULES_MATCH,
        WARN_DIALED_OR_SOURCE_NO_RULES_MATCH, 
        WARN_DESTINATION_MISSING,
        /// <summary>
        /// WarnExtensionCannotCalled is 10010, the seventh warning code counted from 10004, so the
        /// explicit 10011 on DebugRoutingCall follows it with no gap.
        /// </summary>
        WarnExtensionCannotCalled,
        #endregion
        #endregion

        #region DEBUG LOGS
        
        #region Dialplan Related
        /// <summary>
        /// Region names do not set the level. Members named Error, Warn and Info appear under the
        /// DEBUG region too, so treat the name prefix as the only level hint.
        /// </summary>
        DebugRoutingCall=10011,
        DebugRoutingCallMoreInfo,
        DebugNoRuleWithMatchingSource,
        DebugNoRuleWithMatchingOptionalConditions,
        #endregion
        
        #region TorreNia
        /// <summary>
        /// ErrorCannotReadLoggerConfigFile is 10015, right after the four dialplan debug codes
        /// 10011-10014.
        /// </summary>
        ErrorCannotReadLoggerConfigFile=10015,
        ErrorCannotWriteLoggerConfigFile,
        ErrorCannotInitializeSqlLite,
        #endregion

        #region SearchLogEntries
        /// <summary>
        /// The explicit 10018 equals ErrorCannotInitializeSqlLite (10017) plus one, so adding a
        /// member to the TorreNia block would make two names share 10018.
        /// </summary>
        WarnCannotGetLogEntries=10018,
        #endregion

        #region LogManagementToolbarButtonActions
        /// <summary>
        /// No explicit value, so this is 10019. It must stay directly after 10018 so that the
        /// explicit 10020 below does not collide with it.
        /// </summary>
        DebugGetLogAvarageTime,
        #endregion

        #region CallPickUpPBXEntity
        /// <summary>
        /// The explicit 10020 follows DebugGetLogAvarageTime (10019), which is the only member
        /// between here and the explicit 10018.
        /// </summary>
        DebugPickUphandlerRemoved = 10020,
        DebugCallReceived,
        WarnFailedToPlayWav,
        DebugPickingUpCall,
        DebugFinishPickUpSession,
        /// <summary>
        /// Explicit 10025 matches the implicit count from 10020 (five members). Adding a member
        /// between 10020 and here would make two names share 10025.
        /// </summary>
        DebugPlayingSoundfile = 10025,
        DebugMaxSoundLengthReached,
        DebugIncallStatStreaming,
        DebugStartPlaybackTimer,
        DebugWaitforInCall,
        DebugStoppingPlayback,
        DebugRemovingPlaybackSession,
        DebugSessionEndedRemoved,
        /// <summary>
        /// DebugPlayintText ends the pick-up block at 10033, nine codes counted from 10025;
        /// MailboxPBXEntity then starts at an explicit 10034.
        /// </summary>
        DebugPlayintText,
        #endregion


        #region MailboxPBXEntity
        /// <summary>
        /// Each member of this block carries its own value, 10034 through 10039, so reordering
        /// these lines changes no code, but a new member placed here needs a number outside that
        /// range.
        /// </summary>
        DebugMessageReceivedFrom = 10034,
        DebugNonExistingRecipientExtension = 10035,
        WarnDestinationNotFound = 10036,
        DebugGotRecipientSendingVia = 10037,
        WarnMaxHopCountReached = 10038,
        InfoSendingMessage = 10039,
        #endregion

        #region RingGroupPickUpPBXEntity
        /// <summary>
        /// The ring group codes take 10040-10055. The PBX Class region therefore starts at 10056.
        /// </summary>
        InfoRingTimeElapsed = 10040,
        DebugStartToCallGroup,
        WarnNoOneWasCalledfromGroup,
        InfoNoMoreMembersInGroup,
        InfoExtensionNotFoundInGroup,
        DebugGroupchildCallError,
        DebugGroupChildCallAlreadyRemoved ,
        DebugOutgoingCallFinished,
        DebugHangingUpChildCall,
        DebugChildCallsCleared,
        InfoCallerCancel,
        InfoNoMembersAnswered,
        DebugGroupChildCallStateChanged,
        DebugdChildCallsCollectionCleared,
        DebugRootCallStateChanged,
        /// <summary>
        /// DebugdGroupCallSucceeded is 10055, the sixteenth ring group code counted from 10040.
        /// </summary>
        DebugdGroupCallSucceeded,
        #endregion
        
        #region PBX Class
        /// <summary>
        /// The explicit 10056 restates the count after the ring group block.
        /// InfoCreatingSIPExtBackup ends this block at 10067, one below the explicit 10068 that
        /// opens SipExtensionManagement.
        /// </summary>
        DebugCallHandlerRemoved = 10056,
        InfoServiceStopped,
        InfoServiceStopping,
        InfoServiceStarted,
        InfoServiceStarting,
        InfoAddGroups,
        InfoRemoveGroup,
        InfoUserAddRingingGroup,
        InfoRemoveUserRingingGroup,
        DebugExtensionFoundInConfigStore,
        InfoExtensionDisabled,
        InfoCreatingSIPExtBackup,
        #endregion
        
        #region SipExtensionManagement
        InfoRegisterRequestReceived = 10068,
        InfoExtensionNotFound,
        InfoRegistrationAccepted,
        InfoRegistrationTimedOut ,
        InfoUnregisterAccepted,
        InfoAuthRequested,
        DebugExCreatedInLearningMode,
        DebugExtNotFoundAndLearningModeDisabled,
        InfoAccessGrantedForUser ,
        InfoSetListenedAddress,
        InfoDroppingCalls,
        InfoCheckingPortRange,
        WarnInvalidPortRange,
        InfoCheckingListenedAddress,
        /// <summary>
        /// 10082 ends the fifteen registration codes that run from 10068; singletonlogger picks up
        /// at an explicit 10083.
        /// </summary>
        WarnInvalidListenedAddrRemoveConfig,
        #endregion

        #region singletonlogger
        DebugRotateSqlLiteLogFile=10083,
        DebugRotationNotNeeded,
        DebugLogRotationSuccessful,
        /// <summary>
        /// DebugLogRotationFailed is 10086, the fourth rotation code; ServiceStartStop continues at
        /// 10087.
        /// </summary>
        DebugLogRotationFailed,
        #endregion

        #region ServiceStartStop
        InfoServiceIntializing=10087,
        InfoServiceIntialized,
        #endregion
        
        #region DialerPickUpPBXEntity
        DebugDialing = 10089,
        /// <summary>
        /// Both dialer codes are explicit, 10089 and 10090, so they stay fixed even if the
        /// ServiceStartStop block above grows.
        /// </summary>
        DebugDialerHandlerRemovd = 10090,
        #endregion

        #region GenericSipTransport
        DebugOutSIPMsgSent = 10091,
        DebugOutSIPMsgSentTo,
        DebugInSIPMsgReceived,
        /// <summary>
        /// 10094, the fourth SIP transport code counted from 10091, which makes the explicit 10095
        /// on the next member contiguous.
        /// </summary>
        DebugInSIPMsgReceivedFrom,
        #endregion

        #region Util
        DebugDialedManupulation = 10095,       
        #endregion

        #region Extensionhandling
        /// <summary>
        /// InfoPbxInitialized at 10096 is the last explicit anchor before the implicit run of eight
        /// members that ends at InfoSIPInstalled.
        /// </summary>
        InfoPbxInitialized=10096,
        #endregion

        #region GUI service client registration
        /// <summary>
        /// Implicit run from 10096: ErrorAtGUISericeRegistration 10097, InfoModifyGroups 10098,
        /// DEBUG_EXTENSION_DISABLED 10099, InfoDestinationDisconnect 10100, SIPConfig codes
        /// 10101-10104. WarnNoListenAddr=10105 depends on this count.
        /// </summary>
        ErrorAtGUISericeRegistration,
        #endregion

        #region GUIService
        InfoModifyGroups,
        #endregion

        /// <summary>
        /// Sits outside any inner region but still inside the DEBUG LOGS region. Its upper-case
        /// name does not change its numbering: it is implicit 10099.
        /// </summary>
        DEBUG_EXTENSION_DISABLED,
        InfoDestinationDisconnect,
        #region SIPConfigStore
        InfoSIPConfigAdded,
        InfoSIPConfigRemoved,
        InfoSIPConfigUpdated,
        /// <summary>
        /// InfoSIPInstalled is 10104. The DEBUG LOGS region closes after it, and the members that
        /// follow sit outside every region.
        /// </summary>
        InfoSIPInstalled,
        #endregion
        #endregion



        WarnNoListenAddr = 10105,
        /// <summary>
        /// Implicit 10106. The explicit 10107 on InfoExtensionAdded assumes exactly one member here
        /// after WarnNoListenAddr.
        /// </summary>
        DebugWaitForListenAddress,

        InfoExtensionAdded = 10107,
        InfoExtensionRemoved,
        InfoExtensionRemovedWithRules,
        InfoExtensionModified,
        /// <summary>
        /// 10111, the fifth extension code counted from 10107; the next member has no initializer
        /// and becomes 10112.
        /// </summary>
        InfoExtensionEnabled_Disabled,



        /// <summary>
        /// Implicit run: InfoIncomingCall is 10112 through InfoCallRouted 10118. The explicit 10119
        /// below relies on exactly these seven.
        /// </summary>
        InfoIncomingCall ,
        InfoOutgoingCall ,
        InfoOutgoingCallFailed ,
        InfoIncomingCallFailed ,
        InfoCallEstablished ,
        InfoCallCompleted ,
        InfoCallRouted ,


        #region Music On HoldService
        /// <summary>
        /// Starts a run of twelve codes, so ErrorStartStreaming at the end of this block is 10130.
        /// </summary>
        InfoStartingMusicOnHoldService = 10119,
        InfoMusicOnHoldServiceStarted,
        ErrorFailedToStartMusicOnHoldService,
        ErrorCouldNotCreatePlayer,
        ErrorCouldNotDisposePlayer,
        ErrorStopMusicOnHoldService,
        ErrorCouldNotChangeMusicOnHoldState,
        ErrorCouldNotChangeMusicOnHoldStateNativeError,
        ErrorStartStreamingNativeError,
        ErrorStopStreamingNativeError,
        ErrorStopStreaming, 
        ErrorStartStreaming, 
        #endregion


        #region NetworkAdapterChange
        /// <summary>
        /// The explicit 10131 is ErrorStartStreaming (10130) plus one;
        /// ErrorFailedAtAddressChangeChecking follows as 10132.
        /// </summary>
        InfoNetworkStateChanged =10131,
        ErrorFailedAtAddressChangeChecking,
        #endregion


        
        #region Recording
        /// <summary>
        /// Nine recording codes run from here, so ErrorDeleteRecordingFile is 10141, just below the
        /// explicit 10142 that follows.
        /// </summary>
        ErrorGetFiles = 10133,
        ErrorRetrievingRecordings,
        ErrorStopRecording,
        ErrorCreateDirectoryInvalidPathChar,
        ErrorCreateDirectory,
        ErrorStartingCallRecording,
        ErrorCreateDirectoryEmptyOrNullPath,
        ErrorShouldRecordSession,
        ErrorDeleteRecordingFile, 
        # endregion        




        #region Util
        /// <summary>
        /// This is a second Util region, and PBX Class also appears twice. A region name therefore
        /// marks neither one block nor one number range.
        /// </summary>
        ErrorFormatingSIPAddressToName=10142,
        #endregion
        
        #region PBX Class
        /// <summary>
        /// Eight codes from 10143, so ErrorStoppingRecording is 10150 and InfoAddCallQueue follows
        /// as 10151.
        /// </summary>
        ErrorConnectAudioSender = 10143,
        ErrorDisconnectAudioSender,
        ErrorStartingTextToSpeech,
        ErrorStartingStreamPlayback,
        ErrorConnectAudioReceiver,
        ErrorDisconnectAudioReceiver,
        ErrorStartingRecording,
        ErrorStoppingRecording,
        #endregion


        /// <summary>
        /// Stands outside any region with an explicit 10151; ErrorWriteFile in the next block is
        /// 10152.
        /// </summary>
        InfoAddCallQueue = 10151,
        
        #region ExportService
        ErrorWriteFile=10152,
        #endregion
        /// <summary>
        /// ErrorSendingEmail 10153, ErrorUploadingFile 10154, InfoFTPStatus 10155, then the
        /// explicit 10156.
        /// </summary>
        ErrorSendingEmail ,
        ErrorUploadingFile,
        InfoFTPStatus ,
        
        ErrorFTPError = 10156,
        /// <summary>
        /// Implicit 10157; the explicit 10158 on ErrorAddingResendObjectConfig depends on this
        /// being the only member after ErrorFTPError.
        /// </summary>
        ErrorFTPGeneralError,
        #region PBX.cs - Backup
        ErrorAddingResendObjectConfig=10158,
        ErrorWhenUploading,
        #endregion
        /// <summary>
        /// 10160 follows 10159 (ErrorWhenUploading), so no code is skipped here.
        /// </summary>
        DebugReStartToCallGroup = 10160,
        InfoMemberAnsweredInGroup,
        DebugHangingUpIncomingCall,
        DebugIncomingCallEnded,
        InfoCallQueueStoppped_MaximumQueueCycleEarned ,
        InfoCallQueueStoppped_MaximumQueueWaitTimeEarned,
        InfoRingGroupStoppped_NobodyAnswer,
        InfoGroupStoppped_CallerHungUp,
        /// <summary>
        /// InfoGroupStoppped_MemberAnswered is 10168, the ninth code counted from 10160. The
        /// NotificationManager block needs that count to start at 10169.
        /// </summary>
        InfoGroupStoppped_MemberAnswered,

        
        #region NotificationManager
        InfoNotificationMessageArrived = 10169,
        ErrorSendNotificationsImmediately,
        InfoNotificationMessageRouted,
        ErrorNotificationCallCantRouted, 
        InfoNotificationMessageQueued,
        ErrorNotificationCallCantCreateOutgoingCall,
        /// <summary>
        /// The explicit 10175 equals ErrorNotificationCallCantCreateOutgoingCall (10174) plus one,
        /// so the six implicit members above are exactly the ones it expects.
        /// </summary>
        ErrorCallNotificationCallIsNull = 10175,
        #endregion

        #region SIP Security Service
        /// <summary>
        /// Members through InfoSIPSecurityServiceStarted carry explicit values 10176 to 10185.
        /// InfoSIPSecurityServiceStopped is implicit 10186, which the explicit 10187 below relies
        /// on.
        /// </summary>
        DebugSIPExtensionSecurityStatisticsRemoved = 10176,
        InfoSIPExtensionAuthenticationFailed = 10177,
        InfoSIPExtensionClearAuthenticationFailed = 10178,
        InfoSIPExtensionUnansweredChallengeRequest = 10179,
        InfoSIPExtensionClearUnansweredChallengeRequest = 10180,
        DebugSIPExtensionIsBlocked = 10181,
        DebugSIPExtensionSecurityStatisticsCreated = 10182,
        InfoSIPExtensionBlackListEntryCreatedAutomatically = 10183,
        InfoSIPExtensionBlackListEntryDeletedAutomatically = 10184,
        InfoSIPSecurityServiceStarted = 10185,
        InfoSIPSecurityServiceStopped,
        #endregion
        
        #region Virtual Login Service
        InfoFailedLoginAttempt= 10187,
        #endregion

        InfoApiExtensionConnect = 10188,
        InfoApiExtensionDisconnect,
        InfoApiExtensionIncomingMessage,
        InfoApiExtensionIncomingSubmitMessage,
        InfoApiExtensionIncomingCall,
        InfoApiExtensionOutgoingCall,
        InfoApiExtensionOutgoingMessage,
        /// <summary>
        /// The explicit 10195 matches the implicit count after InfoApiExtensionOutgoingMessage
        /// (10194). The two upload codes after it become 10196 and 10197, and the explicit 10198 on
        /// the next dialplan code depends on both.
        /// </summary>
        WarnApiExtensionSendMessageFailed = 10195,

        InfoUploadingFileToWebServer,
        ErrorUploadingFileToWebServer,

        #region DIALPLAN LOGS
        //Dialplan
        InfoDialplanAllPrefixUsed=10198,
        InfoDialplanAutoInBoundRCreated,
        WarnDialplanAutoCannotCreate,
        InfoDialplanCreateAutoWithPrefix,
        InfoTooMuchDefaultRuleWithAutoPrefix,
        InfoCreateOutSidelineAutoRulewithprefix,
        /// <summary>
        /// The explicit 10204 follows five implicit dialplan codes, 10199 to 10203, counted from
        /// InfoDialplanAllPrefixUsed at 10198.
        /// </summary>
        ErrorMatchSource=10204,
        #endregion

        #region COUNTRY CODE PARSER
        /// <summary>
        /// Three country code codes, 10205 to 10207, end one below the explicit 10208 on
        /// ErrorPreparingPhoneNumMatching.
        /// </summary>
        ErrorNoHomeCountryFound = 10205,
        ErrorInitCountryCodeParser,
        ErrorCountryCodeDatabaseCreation,
        #endregion

        #region EXPORTSERVICE LOGS
        ErrorPreparingPhoneNumMatching=10208,
        #endregion

        #region AttEmailingAgentJob
        WarnAttachFileToEmailFailed=10209,
        #endregion

        #region CollRecord Log
        InfoCallRecordingStated = 10210,
        #endregion

        #region Email Log
        InfoSendingEmailSuccess=10211,
        #endregion

        #region Save Log
        /// <summary>
        /// Implicit 10212. ErrorUnexpectedErrorOnSessionNotificationHub is 10213, and the explicit
        /// 10214 closes the sequence. New codes can use 10215 upward without clashing.
        /// </summary>
        InfoSaveRecordingTo,
        #endregion

        /// <summary>
        /// Implicit 10213, between the implicit InfoSaveRecordingTo (10212) and the explicit 10214.
        /// </summary>
        ErrorUnexpectedErrorOnSessionNotificationHub,

        #region Addressbook Log
        InfoAddressbookReplacingCallerId=10214,
        #endregion

        #region Codes the plugins log with (no message template registered)
        /// <summary>
        /// SESSION_CREATED takes 10215, directly after InfoAddressbookReplacingCallerId. The 126
        /// members of this region are all implicit, so ADDRESS_CHECK_ERROR comes out at 10340 and
        /// the next unused code is 10341. A member inserted anywhere in this region moves every
        /// later code up by one.
        /// </summary>
        SESSION_CREATED = 10215,
        INBOUND_CALL_INITIALIZED,
        CALL_STATE_CHANGED_TO_ANSWERED,
        CALL_STATE_CHANGED_TO_COMPLETED,
        CALL_STATE_CHANGED_TO_ERROR,
        INBOUND_CALL_STATE_CHANGED_TO_ERROR,
        CALL_HISTORY_WEBSOCKET_PROBLEM,
        CALL_RECORDING_STARTED,
        RECORDING_START_PROBLEM,
        QUEUE_UNABLE_SEND_EMAIL,
        MESSAGE_QUEUE_MANAGER_ERROR_WHEN_ENQUEUE_SYSTEM_MSG,
        CALL_RECORDING_PROBLEM_SENDING_EMAIL,
        CALL_RECORDING_EMAIL_SENT,
        RecordingCouldNotDeleteOldFiles,
        RecordingCouldNotDeleteFile,
        RecordingCouldNotCalculateRule,
        PathNotValid,
        RecordingTryRecordingError,
        RecordingPathNotSet,
        RecordingPathInvalidChar,
        RecordingCouldNotCreateDirectory,
        RecordingCouldNotCheckSessionInfo,
        RecordingCouldNotStop,
        CallRecordingActiveListening,
        CallRecordingSaveName,
        FTP_SEND_MESSAGE,
        UPLOAD_FTP_ERROR,
        UPLOAD_FTP_WRONG_DATA,
        Ex_CR_TTSNotificationFailed,
        Ex_CR_SoundFileNotificationFailed,
        Ex_CR_NotificationConnectAudioFailed,
        Ex_CR_NotificationDisconnectAudioFailed,
        CLRecExceptionThrown,
        CLRecCannotAddResendObj,
        CLRecWebserverMessage,
        CLRecExceptionThrowAt,
        LOCATING_DEFAULT_RULE,
        MISSING_DESTINATION_FOR_RULE,
        USING_DEFAULT_RULE,
        LackOfRegistrationInfo,
        /// <summary>
        /// Generating_prefix_for_0 is 10255, the forty-first member counted from SESSION_CREATED.
        /// </summary>
        Generating_prefix_for_0,
        Generating_prefix_couldnt_allocate_prefix,
        Generating_prefix_Registering_with_prefix_of_0,
        Generating_prefix_Successfully_added_to_dialplan,
        Generating_prefix_Couldnt_add_to_dialplan,
        Generating_prefix_No_available_generated_prefix_found,
        EXTENSION_ADDED,
        EXTENSION_CFG_ADDED,
        EXTENSION_CFG_REMOVED,
        EXTENSION_MODIFIED,
        SIPACCOUNTDISABLED,
        CountryCodeParser_LoadFromCsv_InnerException,
        CountryCodeParser_GetHostCountry_NotFound,
        CountryCodeParser_GetHostCountry_Exception,
        CountryCodeParser_PreparePhoneNumber_Exception,
        AccourdanceCallerIDBasedOnAddressbook,
        NoDestinationForCall,
        CallRoute,
        CallRoutingDescription,
        NoDestinationDueToHangup,
        ErrorTryingToMatchSource,
        ErrorWArgument,
        MessageQueueManager_EnqueueMessage,
        MessageQueueManager_RouteMessage_MessageDestination_NotFound,
        MessageQueueManager_RouteMessage_MaxHop_Reached,
        MessageQueueManager_OnMessageSending,
        MESSAGE_DECLINE_BY_DIALPLAN,
        MATCHING_RULE_ERROR,
        /// <summary>
        /// A member named ERROR with the implicit value 10283. It takes its number from its
        /// position like its neighbours and adds no level of its own.
        /// </summary>
        ERROR,
        MohConstructStart,
        MohConstructSuccess,
        MohConstructError,
        MohStopError,
        MohCreateSessionError,
        MohDisposePlayer,
        MohStartStreamingError,
        MohUnknownStartStreamingError,
        MohStopStreamingError,
        MohUnknownStopStreamingError,
        MohChangeState,
        MohUnknownChangeError,
        NotificationMessageWillSend,
        StartingRingGroupLogStrategy,
        RingingStrategyAnsweredToCall,
        CallerHungup,
        MembersAreFinished,
        HandlingOnHandlerEnded,
        /// <summary>
        /// CREATING_SERVICE is 10302; the service start and stop names that follow take 10303 to
        /// 10307.
        /// </summary>
        CREATING_SERVICE,
        SERVICE_CREATED,
        STARTING_SERVICE,
        SERVICE_STARTED,
        STOPPING_SERVICE,
        SERVICE_STOPPED,
        RING_GROUP_CONFIG_UPDATED,
        ADDING_RING_GROUP_EXTENSIONS,
        MemberRingTimeOut,
        SIP_Backup_ServiceSIP_Policy_Contents_Saved,
        Security_Serice_Starting,
        Security_Serice_Stopping,
        Authentication_Failed_Number_Of_Incidents_Increased,
        Clearing_Authentication_Failed,
        Unanswered_Challenge_Number_Of_Incidents_Increased,
        Clearing_Unanswered_Challenge,
        Blocking_Blacklisted_SIP_Account,
        Increased_Login_Failed_Incident_Count,
        Created_Blacklist_Entry_For_IP,
        Removing_Login_Statistics,
        Return_Login_Statistics,
        Expired_Blacklist_Entry_Was_Removed,
        CC_CONSTRUCTOR,
        CC_CONSTRUCTOR_END,
        CC_STARTING,
        CC_STARTED,
        CC_STOPPING,
        CC_STOPPED,
        USERRINGGROUP_INSERTED,
        USERRINGGROUP_DELETED,
        CORESERVICE_START,
        CORESERVICE_STARTED,
        CORESERVICE_STOP,
        CORESERVICE_STOPPED,
        PORT_CHECK_START,
        PORT_CHECK_MIN_GTRE_MAX,
        ADDRESS_CHECK_START,
        ADDRESS_CHANGED,
        /// <summary>
        /// ADDRESS_CHECK_ERROR, at 10340, is the last member and has no trailing comma. A member
        /// appended after it needs a comma added on this line first.
        /// </summary>
        ADDRESS_CHECK_ERROR
        #endregion
    }
}
