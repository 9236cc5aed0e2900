using System.Linq;
using System.Net;
using System.Web.Mvc;
using EltaTor;
using EltaTor.Internal;
using GarmeNia.ServiceLocator;
using GarmeNia.WCF;
using CyraLia.Controllers;

namespace CyraLia.Filters
{
    /// <summary>
    /// Global filter: every IAuthorizationProvider export sees each request; a provider that
    /// refuses ends it with 403, a provider that sets a result (e.g. a login challenge) ends it
    /// with that result.
    /// </summary>
    public class AuthorizationProvidersFilter : IAuthorizationFilter
    {
        public void OnAuthorization(AuthorizationContext filterContext)
        {
            foreach (var provider in ServiceLocator.GetServices<IAuthorizationProvider>())
            {
                if (!provider.OnAuthorization(filterContext))
                {
                    filterContext.Result = new HttpStatusCodeResult(HttpStatusCode.Forbidden);
                    return;
                }
                if (filterContext.Result != null)
                {
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Global filter: while the licence says expired, every page but the licence pages redirects
    /// to /License/LicenseExpired.
    /// </summary>
    public class LicenseExpiredFilter : IAuthorizationFilter
    {
        public void OnAuthorization(AuthorizationContext filterContext)
        {
            if (filterContext.IsChildAction || filterContext.Result != null ||
                filterContext.Controller is LicenseController)
            {
                return;
            }
            using (var wcfClient = WCFChannelFactory.CreateChannel<ILncManager>())
            {
                if (wcfClient.Service.GetLicenseInfo().LicenseState == GarmeNia.License.LicenseState.Expired)
                {
                    filterContext.Result = new RedirectResult("/License/LicenseExpired");
                }
            }
        }
    }
}
