using System.Collections.Generic;
using VeltaBex.Config.SIP;
using Ozeki.VoIP.PBX.Extensions;

namespace VeltaBex
{
    /// <summary>
    /// This is a service which can be used in a plugin in order to allow other plugins
    /// to hook to its SIP server register request authentication capabilities. So, for example
    /// it can provide extension listing or extension lookup etc.
    /// </summary>
    public interface ISIPRegAuthManager
    {
        /// <summary>
        /// Plugins register here so that their extensions take part in register request
        /// authentication.
        /// </summary>
        void AddRegAuthProvider(IRegAuthProvider regProvider);

        void RemoveRegAuthProvider(IRegAuthProvider regProvider);

        /// <summary>
        /// Answers across the registered IRegAuthProvider instances, using the same signatures as
        /// those providers.
        /// </summary>
        ISIPExtensionInfo GetSIPExtensionInfo(string username);

        bool IsExtensionConfigured(string username);

        List<string> GetConfiguredExtensions();

        /// <summary>
        /// Passes the accepted authentication on to the providers.
        /// </summary>
        void RegAuthenticationAccepted(ISIPExtension extension, ISIPExtensionInfo extCfg);
    }
}
