/*
 * Supplies the logger prefix that the SDK log links use.
 */
namespace OPSSDKPlugin.Log
{
    class LogHelper
    {
        static public string LoggerPrefix
        {
            get { return "SDKService"; }
        }
    }
}
