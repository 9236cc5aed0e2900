using System.Collections.Generic;
using VeltaBex.Config.SIP;
using Ozeki.VoIP.PBX.Extensions;

namespace VeltaBex
{
    /// <summary>
    /// This interface is used to provide a source for manageable extensions and registration 
    /// authentication. 
    /// </summary>
    public interface IRegAuthProvider
    {
        /// <summary>
        /// Supplies the credentials and security data used to authenticate a REGISTER request for
        /// this username.
        /// </summary>
        ISIPExtensionInfo GetSIPExtensionInfo(string username);

        bool IsExtensionConfigured(string username);

        List<string> GetConfiguredExtensions();

        /// <summary>
        /// Called once authentication has succeeded, with the extension and the info that matched
        /// it.
        /// </summary>
        void RegAuthenticationAccepted(ISIPExtension extension, ISIPExtensionInfo extCfg);
    }
}
