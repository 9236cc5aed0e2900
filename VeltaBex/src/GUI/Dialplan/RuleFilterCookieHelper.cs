/*
 * Reads and stores the dial plan rule filter choice in a browser cookie, defaulting to inbound
 * calls.
 */
using System;
using System.Web;

namespace VeltaBex.GUI.Dialplan {
    public class RuleFilterCookieHelper {
        private const string CookieName = "phone_system_dialplan_filter";

        public static RuleFilterType GetFilterPreferencesFromCookie(HttpRequestBase Request, HttpResponseBase response) {
            RuleFilterType defaultValue = RuleFilterType.InboundCalls;
            HttpCookie cookie = Request.Cookies[CookieName];
            // With no cookie yet, the default is written back so later requests find one.
            if (cookie == null) {
                SaveFilterPreferencesToCookie(defaultValue, response);
                return defaultValue;
            }

            string filterStr = cookie.Values["ruleFilter"];
            RuleFilterType filter;
            // A missing or unparsable value falls back to the default without rewriting the
            // cookie.
            if (filterStr != null && Enum.TryParse(filterStr, out filter)) {
                return filter;
            }
            return defaultValue;
        }

        public static void SaveFilterPreferencesToCookie(RuleFilterType filter, HttpResponseBase response) {
            HttpCookie cookie = new HttpCookie(CookieName);
            cookie.Values.Add("ruleFilter", filter.ToString());
            // Each save pushes expiry one year ahead of the server's local time.
            cookie.Expires = DateTime.Now.AddYears(1);
            response.Cookies.Add(cookie);
        }
    }
}
