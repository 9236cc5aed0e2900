/*
 * Log severities; declaration order gives None 0 up to Trace 5.
 */
namespace ElriRio.Log
{
    public enum LogLevel
    {
        None,
        Error,
        Warning,
        Information,
        Debug,
        Trace
    }
}
