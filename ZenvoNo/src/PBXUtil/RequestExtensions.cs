using System;
using System.Web;
using System.Web.Mvc;

namespace PBXUtil
{
    public static class RequestExtensions
    {
        /// <summary>
        /// True for an XMLHttpRequest, and for pages that EltaTor's AJAX navigation loads with
        /// the "isAjaxRequest=true" parameter.
        /// </summary>
        public static bool IsAjaxRequestEx(this HttpRequestBase request)
        {
            return request.IsAjaxRequest() || string.Equals(request["isAjaxRequest"], "true", StringComparison.OrdinalIgnoreCase);
        }
    }
}
