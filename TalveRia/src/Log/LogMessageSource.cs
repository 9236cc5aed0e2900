/*
 * Defines the numeric log codes of the SIP trunking service and binds each code to a message
 * template and a severity through ILogEx. RegisterLogCodes has to run before any of these codes is
 * logged, which is why the service constructor calls it before its first LogWithCode. Placeholders
 * such as {0} are filled from the extra arguments passed to LogWithCode, in order.
 */
using GarmeNia;

namespace TalveRia.Log
{
    /// <summary>
    /// Each member has a distinct explicit value in the range 17000 to 17017, so the next free code
    /// is 17018.
    /// </summary>
    internal enum LogCodes
    {
        InfoServiceStarting = 17000,
        InfoServiceStarted = 17001,
        InfoServiceStopped = 17002,
        InfoServiceStopping = 17003,
        InfoCallLimitReached = 17004,
        DebugSipTrunkFound = 17005,
        DebugSiptrunkDisabled = 17006,
        InfoServiceIntializing = 17007,
        InfoServiceIntialized = 17008,
        ErrorAtGUISericeRegistration = 17009,
        InfoConfigurationUpdated = 17010,
        InfoDeviceRegistered = 17011,
        DebugSendRTP = 17012,
        InfoConfigurationRemoved = 17013,
        InfoConfigurationModified = 17014,
        WarnInvalidConfigRemoved = 17015,
        InfoConfigAdded = 17016,
        InfoIncomingCall = 17017,
    }

    class LogMessageSource
    {
        /// <summary>
        /// The severity of each code comes from the ILogEx method that registers it, not from its
        /// name prefix, and registration order does not follow the enum order.
        /// </summary>
        public static void RegisterLogCodes()
        {
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceIntializing, "SIP Trunking initializing...");
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceIntialized, "SIP Trunking initialized.");
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceStarting, "SIP Trunking service starting...");
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceStarted, "SIP Trunking test service started.");
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceStopping, "SIP Trunking service stopping...");
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceStopped, "SIP Trunking service stopped.");

            // {0} takes the first argument passed with this code.
            ILogEx.RegisterInfoCode(LogCodes.InfoCallLimitReached, "Maximum call limit has reached ({0}).");
            ILogEx.RegisterInfoCode(LogCodes.InfoConfigurationUpdated, "Configuration updated");
            ILogEx.RegisterInfoCode(LogCodes.InfoDeviceRegistered, "PSTN device {0} detected, registered from {1}");
            ILogEx.RegisterInfoCode(LogCodes.InfoConfigAdded, "SIP trunk added to configuration. Name: {0}, Username: {1} ");
            ILogEx.RegisterInfoCode(LogCodes.InfoConfigurationRemoved, "SIP trunk removed from configuration. Username: {0}");
            ILogEx.RegisterInfoCode(LogCodes.InfoConfigurationModified, "SIP trunk configuration modified. Username: {0}");

            ILogEx.RegisterInfoCode(LogCodes.WarnInvalidConfigRemoved, "Invalid SIP trunk configuration was removed.");

            // These three are registered as debug codes.
            ILogEx.RegisterDebugCode(LogCodes.DebugSipTrunkFound, "Found SIP trunk {0} in config store.");
            ILogEx.RegisterDebugCode(LogCodes.DebugSiptrunkDisabled, "SIP trunk {0} is disabled.");
            ILogEx.RegisterDebugCode(LogCodes.DebugSendRTP, "Sending RTP stream to: {0}");
            
            ILogEx.RegisterErrorCode(LogCodes.ErrorAtGUISericeRegistration, "Error occurred while trying to register SIP Trunk GUI service: {0}");

            // PBXEventListener.OnCallRequestReceived fills {0}, {1} and {2} with the extension ID,
            // the dialed number and the caller ID, in that order.
            ILogEx.RegisterInfoCode(LogCodes.InfoIncomingCall, "Incoming call from {0}. Dialed number \"{1}\". CallID \"{2}\". ");
		}
    } // class LogMessageSource
} // namespace TalveRia.Log
