using Ozeki.VoIP;
using log4net;
using ZenvoNo.GUI.SIPExtension;

namespace ZenvoNo.Util
{
    static class ExtensionLogger
    {
        public static ILog Log(this IExtensionBase extension)
        {
            return GetLog(extension.ExtensionID);
        }


        /**
         * Gets the logger object associated with the current user name.
         * @param userName    The name of the current user.
         * @return            The logger object associated with the current user.
         */
        public static ILog GetLog(string userName)
        {
            // Sets the ExtensionID property for log4net on the calling thread only, so log lines
            // written later on that thread carry this ID until it is overwritten.
            ThreadContext.Properties["ExtensionID"] = userName;
            return LogManager.GetLogger(SIPConstants.GetLoggerName(userName));
        }
    }
}
