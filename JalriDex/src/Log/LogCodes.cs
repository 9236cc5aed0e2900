/*
 * Numeric codes that are passed with a message to Logger.LogWithCode, so that each log entry
 * carries a fixed number besides its text.
 */
namespace JalriDex.Log
{
    internal enum LogCodes
    {
        /// <summary>
        /// Values run one after another from 16000 to 16030 with no gaps or duplicates, so the next
        /// free value is 16031.
        /// </summary>
        InfoRecordingSound = 16000,
        ErrorWhileRecording = 16001,
        ErrorWhilePlaying = 16002,
        InfoPlaybackSound = 16003,
        InfoPlayingWelcome = 16004,
        InfoEchoHangUp = 16005,
        InfoRemoteHangUp = 16006,
        InfoStoppedRecording = 16007,
        ErrorRecordCompleted = 16008,
        InfoStoppedPlayback = 16009,
        InfoPlayByeMessage = 16010,
        ErrorPlayingCompleted = 16011,
        InfoIncomingCallReceived = 16012,
        ErrorWhileCleanUp = 16013,
        ErrorDeleteTempFile = 16014,        
        InfoEchoServiceStarted = 16015,
        InfoEchoServiceStarting = 16016,
        InfoEchoServiceStopping = 16017,
        InfoEchoServiceStopped = 16018,
        InfoEchoSoundExtensionRemoved = 16019,
        ErrorRemoveEchoExtension = 16020,
        InfoEchoSoundDisabled = 16021,
        InfoEchoSoundAdded = 16022,
        ErrorWhileAdding = 16023,
        InfoEchoSoundRemove = 16024,
        InfoServiceIntializing = 16025,
        InfoServiceIntialized = 16026,
        ErrorAtGUISericeRegistration = 16027,
        InfoEchoSoundExtensionModified = 16028,
        ErrorPlayByeMessage = 16029,
        InfoRecordAndPlayStateChanged = 16030
    }
}
