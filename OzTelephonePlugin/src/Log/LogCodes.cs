/*
 * Numeric identifiers for the plugin's log messages, numbered consecutively from 28000 to 28017,
 * with each name starting with a Debug or Error severity followed by the event it marks.
 */
namespace OzTelephonePlugin.Log
{
    internal enum LogCodes
    {
        /// <summary>
        /// Every value is explicit, so inserting or reordering members does not shift any existing
        /// code.
        /// </summary>
        DebugContextManagerCreated = 28000,
        DebugLocalNetworkFound = 28001,
        ErrorCreatingDiscoverycontexts = 28002,
        DebugTargetNetWillAddressed = 28003,
        DebugStartingContext = 28004,
        DebugContextStarted = 28005,
        ErrorParsingInformation = 28006,
        ErrorDisposureContext = 28007,
        DebugTelephoneDiscoveryStated = 28008,
        ErrorStartingdiscovery = 28009,
        ErrorStoppingDiscovery = 28010,
        DebugTelephoneDiscoveryStopped = 28011,
        ErrorParsingMacManufacturer = 28012,
        ErrorSearchManufacturer = 28013,
        ErrorParsingResponsePacket = 28014,
        ErrorSendingPacket = 28015,
        ErrorDisposureDicoveryContext = 28016,
        ErrorExaminingLocalNetwork = 28017,
    }
}
