using System.Web.Mvc;

namespace EltaTor.Helpers
{
    public static class ControllerNameHelper
    {
        /// <summary>
        /// Name of the controller serving the request, as the route gives it.
        /// </summary>
        public static string GetContextControllerName(ControllerContext context)
        {
            return context.RouteData.GetRequiredString("controller");
        }
    }
}
