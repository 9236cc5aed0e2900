using System;
using System.Web;
using System.Web.Mvc;

namespace CyraLia.Attributes
{
    /// <summary>
    /// Runs after the result is executed and sets headers, old and new style, so browsers and
    /// proxies do not reuse the response.
    /// </summary>
    public class NoCache : ActionFilterAttribute
    {
        public override void OnResultExecuted(ResultExecutedContext filterContext)
        {
            var cache = filterContext.RequestContext.HttpContext.Response;
            cache.AppendHeader("Pragma", "no-cache");
            cache.AppendHeader("Cache-Control", "no-cache");
            cache.CacheControl = "no-cache";
            cache.Expires = -1;
            // An absolute expiry far in the past makes the response count as already stale.
            cache.ExpiresAbsolute = new DateTime(1900, 1, 1);
            cache.Cache.SetCacheability(HttpCacheability.NoCache);

            base.OnResultExecuted(filterContext);
        }
    }
}
