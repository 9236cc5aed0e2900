/*
 * Defines the numeric log codes of the conference room module and registers a severity and a
 * message text for each of them with ILogEx. LogCodes values count upward from 14000 in
 * declaration order. RegisterLogCodes pairs every code with an Info, Error or Debug format string.
 * ConferenceRoomService calls it in its constructor before it logs with any code.
 */
using GarmeNia;

namespace JalvoNix.Log
{
    enum LogCodes
    {
        /// <summary>
        /// Later members count up by one from here, so ErrorCleanUp is 14004 and InfoCRoomModified
        /// is 14020. Inserting a member shifts the value of every member after it, while appending
        /// one keeps the existing values.
        /// </summary>
        InfoPlayWelcome = 14000,
        InfoPlayMessage,
        InfoPartyEntered,
        InfoPartyLeft,

        ErrorCleanUp,

        InfoCRoomRemoved,
        InfoCRoomAdded,
        InfoCRoomDisabled,
        InfoCRoomStarting,
        InfoCRoomStarted,
        InfoCRoomStopping,
        InfoCRoomStopped,
        InfoMaxMemberReached,

        DebugRoomCreated,
        DebugAnnouncerAdded,
        DebugRoomClosed,

        InfoServiceIntializing,
        InfoServiceIntialized,

        ErrorAtGUISericeRegistration,
        ErrorWhileRemovingExtension,
        InfoCRoomModified
    }
    class LogMessageSource
    {
        public static void RegisterLogCodes()
        {
            // The format strings use positional placeholders. The room codes such as
            // InfoCRoomRemoved receive the room ID as {0} from ConferenceRoomService, and the
            // party codes have two placeholders, {0} for the party and {1} for the member count.
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceIntializing, "ConferenceRoom service initializing...");
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceIntialized, "ConferenceRoom service initialized.");

            ILogEx.RegisterInfoCode(LogCodes.InfoCRoomStarting, "Conference Room service starting...");
            ILogEx.RegisterInfoCode(LogCodes.InfoCRoomStarted, "Conference Room service started.");
            ILogEx.RegisterInfoCode(LogCodes.InfoCRoomStopping, "Conference Room service stopping...");
            ILogEx.RegisterInfoCode(LogCodes.InfoCRoomStopped, "Conference Room service stopped.");

            ILogEx.RegisterInfoCode(LogCodes.InfoPlayWelcome, "Playing welcome message: \"{0}\". ");
            ILogEx.RegisterInfoCode(LogCodes.InfoPlayMessage, "Playing message: \"{0}\". ");
            ILogEx.RegisterInfoCode(LogCodes.InfoPartyEntered, "Party {0} joined the conference room. Members count: {1}");
            ILogEx.RegisterInfoCode(LogCodes.InfoPartyLeft, "Party {0} left the conference room. Members count: {1}");

            ILogEx.RegisterInfoCode(LogCodes.InfoCRoomRemoved, "ConferenceRoom {0} removed from PBX.");
            ILogEx.RegisterInfoCode(LogCodes.InfoCRoomAdded, "ConferenceRoom {0} added to PBX.");
            ILogEx.RegisterInfoCode(LogCodes.InfoCRoomModified, "ConferenceRoom {0} configuration modified.");
            ILogEx.RegisterInfoCode(LogCodes.InfoCRoomDisabled, "ConferenceRoom {0} disabled");

            ILogEx.RegisterInfoCode(LogCodes.InfoMaxMemberReached, "Max members limit {0} reached.");

            ILogEx.RegisterErrorCode(LogCodes.ErrorCleanUp, "Unexpected error occurred. (Clean up conference room.) Error: {0}");
            ILogEx.RegisterErrorCode(LogCodes.ErrorAtGUISericeRegistration, "Error occurred while trying to register ConferenceRoom GUI service: {0}");
            ILogEx.RegisterErrorCode(LogCodes.ErrorWhileRemovingExtension, "Error occured while trying to remove ConferenceRoom extension: {0}");

            ILogEx.RegisterDebugCode(LogCodes.DebugRoomCreated, "Conference room created.");
            ILogEx.RegisterDebugCode(LogCodes.DebugRoomClosed, "Conference room closed.");

            ILogEx.RegisterDebugCode(LogCodes.DebugAnnouncerAdded, "Announcer added to the conference room.");
        }

    }
}
