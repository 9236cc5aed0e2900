/*
 * Defines the numeric log codes of the dialer service, 29000 to 29011, and registers a message
 * template for each with the GarmeNia logging extensions. Seven codes are registered as info and
 * five as errors. The numbered placeholders are filled from the extra arguments logged with the
 * code: when JobStore logs DialerServiceErrorWhileDeserializing, {0} receives the file path and
 * {1} the exception message.
 */
using log4net;
using GarmeNia;

namespace TalreRo.Log {
    /// <summary>
    /// Each value is set explicitly, so a code keeps its number if members are reordered.
    /// </summary>
    internal enum LogCodes {
        DialerServiceStarting = 29000,
        DialerServiceStarted = 29001,
        DialerServiceInitializing = 29002,
        DialerServiceInitialized = 29003,
        DialerServiceStopping = 29004,
        DialerServiceStopped = 29005,
        DialerServiceExtensionModified = 29006,
        DialerServiceErrorWhileAdding = 29007,
        DialerServiceErrorWhileRemoving = 29008,
        DialerServiceErrorWhileDeserializing = 29009,
        DialerServiceErrorWhileSerializingPeriod = 29010,
        DialerServiceErrorWhileSerializing = 29011,
    }

    internal class LogMessageSource {
        /// <summary>
        /// Registers each of the twelve LogCodes members exactly once, info codes first and error
        /// codes after.
        /// </summary>
        public static void RegisterLogCodes() {
            ILogEx.RegisterInfoCode(LogCodes.DialerServiceInitializing, "Dialer service initializing...");
            ILogEx.RegisterInfoCode(LogCodes.DialerServiceInitialized, "Dialer service initialized.");
            ILogEx.RegisterInfoCode(LogCodes.DialerServiceStarting, "Dialer service starting...");
            ILogEx.RegisterInfoCode(LogCodes.DialerServiceStarted, "Dialer service started.");
            ILogEx.RegisterInfoCode(LogCodes.DialerServiceStopping, "Dialer service stopping...");
            ILogEx.RegisterInfoCode(LogCodes.DialerServiceStopped, "Dialer service stopped.");
            ILogEx.RegisterInfoCode(LogCodes.DialerServiceExtensionModified, "Dialer extension {0} has been modified.");
            ILogEx.RegisterErrorCode(LogCodes.DialerServiceErrorWhileRemoving, "Error occured while removing a dialer extension from the extension container: {0}");
            ILogEx.RegisterErrorCode(LogCodes.DialerServiceErrorWhileAdding, "Error occured while adding a dialer extension to the extension container: {0}");
            ILogEx.RegisterErrorCode(LogCodes.DialerServiceErrorWhileDeserializing, "Error occured while deserializing the file at path '{0}': {1}");
            ILogEx.RegisterErrorCode(LogCodes.DialerServiceErrorWhileSerializingPeriod, "Error occured during the periodic job saving: {0}");
            ILogEx.RegisterErrorCode(LogCodes.DialerServiceErrorWhileSerializing, "Error occured during the serialization of jobs to format {0}: {1}");
        }
    }
}
