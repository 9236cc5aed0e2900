using Ozeki.VoIP.SIP.Authentication;
using System.Linq;
using Ozeki.Network;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.SIP;

namespace VeltaBex
{
    /// <summary>
    /// This interface is used in case of outside lines which want to implement challenge-response based SIP authentication
    /// </summary>
    public interface ISIPOutsideLine : IOutsideLine
    {
        /// <summary>
        /// This property should reurn with true if the authentication is required 
        /// (Ex: If the phone suystem should challenge the incoming call requests from this outside line)
        /// </summary>
        bool AuthenticationRequired { get; }
        /// <summary>
        /// The implementer of this method shuld determine whether the incoming calls
        /// requested by this outside line are legit and should give the call to the
        /// extension, or not
        /// </summary>
        AuthenticationResult CheckPassword(RequestAuthenticationInfo authInfo);
    }
}
