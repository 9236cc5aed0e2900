/*
 * Gives each log event a fixed integer code in one contiguous block from 22000 to 22013, so the
 * numbers stay stable even if members are reordered.
 */
namespace CyraLia.Log
{
    /// <summary>
    /// No access modifier is given, so the enum is internal to its assembly.
    /// </summary>
    enum LogCodes : int
    {
        InfoPreInitStart = 22000,
        CreatingCompositionContainer = 22001,
        CreatingPhoneSystemServiceResolver = 22002,
        PhoneSystemServiceResolverCreated = 22003,
        ErrorLoaderExceptionCaught = 22004,
        ErrorExceptionCaught = 22005,
        InfoPluginPath = 22006,
        WarnAssemblyAlreadyAdded = 22007,
        ErrorUnExpectedErrorOccurred = 22008,
        DebugAssemblyLoading = 22009,
        DebugAssemblyLoaded = 22010,
        ErrorFailedtoAddReferenceAssembly = 22011,
        ErrorAssemblyLoadingFailed = 22012,
        WarndFailedToResolveAssembly = 22013,
    }
}
