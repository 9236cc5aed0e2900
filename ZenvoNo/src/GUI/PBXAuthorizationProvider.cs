/*
 * Decides whether an MVC request may proceed, in a fixed order. A blacklisted client address is
 * refused even for anonymous actions. Actions or controllers marked AllowAnonymous are then
 * admitted. Everything else must arrive on a port the PBX service reports as used, with a matching
 * secure flag, before the standard AuthorizeAttribute check runs.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Web.Mvc;
using ZenvoNo.GUI.Security.BlacklistEntry;
using ZenvoNo.GUI.Security.Interfaces;
using VeltaBex.GUI;
using GarmeNia.WCF;
using EltaTor;

namespace ZenvoNo.GUI
{
	[Export(typeof(IAuthorizationProvider))]
	class PBXAuthorizationProvider:IAuthorizationProvider
	{
		private AuthorizeAttribute authorizeAttribute;
        private List<PortInfo> usedPorts;

		public PBXAuthorizationProvider()
		{
			authorizeAttribute = new AuthorizeAttribute();
		}
		
        public bool OnAuthorization(AuthorizationContext filterContext)
        {
            using (var wcfClient = WCFChannelFactory.CreateChannel<IBlacklistGUIService>())
            {
                string remoteAddress = filterContext.HttpContext.Request.ServerVariables["REMOTE_ADDR"];
                if (!string.IsNullOrEmpty(remoteAddress))
                {
                    BlacklistEntryConfig entry = wcfClient.Service.GetEntryWithIPAddress(remoteAddress);
                    if (entry != null)
                    {
                        return false;
                    }
                }
            }

            if (filterContext.ActionDescriptor.IsDefined(typeof (AllowAnonymousAttribute), true) ||
                filterContext.ActionDescriptor.ControllerDescriptor.IsDefined(typeof (AllowAnonymousAttribute), true))
			{
				return true;
			}

            using (var wcfClient = WCFChannelFactory.CreateChannel<IPBXGUIService>())
            {
                // Example: an HTTPS request to port P passes only if the list holds P marked
                // secured; the same port over plain HTTP is refused.
                usedPorts = wcfClient.Service.GetUsedPorts("PBX");
                int port = filterContext.HttpContext.Request.Url.Port;
                bool isSecured = filterContext.HttpContext.Request.IsSecureConnection;

                PortInfo portInfo = usedPorts.FirstOrDefault(uPort => (uPort.Port == port && uPort.IsSecured == isSecured));
                if (portInfo == null)
                {
                    return false;
                }
            }

            // The method still returns true here; a failed login check is signalled by the
            // attribute setting filterContext.Result.
            authorizeAttribute.OnAuthorization(filterContext);
            return true;
        }
		
	}
}
