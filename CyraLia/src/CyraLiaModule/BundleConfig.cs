/*
 * Registers the site's script and style bundles with ASP.NET optimization, each under a virtual
 * URL that pages reference. Files in a bundle are served concatenated in the order listed, so a
 * file must come after the files it depends on. Bundle names such as ~/Scripts_v1.1 and ~/css_v1.1
 * carry a version in the URL itself.
 */
using System.Web.Optimization;

namespace CyraLiaModule
{
    public class BundleConfig
    {
        public static void RegisterBundles(BundleCollection bundles)
        {
            // Application scripts: general and event helpers and the control store come before the
            // individual controls, followed by helpers, utilities, form and editor support.
            bundles.Add(new ScriptBundle("~/Scripts_v1.1").Include(
                "~/Scripts/general.js",
                "~/Scripts/eventtarget.js",
                "~/Scripts/controls/uicontrolstore.js",
                "~/Scripts/controls/tabcontrol.js",
                "~/Scripts/controls/scrollabletabcontrol.js",
                "~/Scripts/controls/scrollabledropdowntabcontrol.js",
                "~/Scripts/controls/common.js",
                "~/Scripts/controls/gridcontrol.js",
                "~/Scripts/controls/columngridcontrol.js",
                "~/Scripts/controls/extensionGridControl.js",
                "~/Scripts/controls/entitycontrol.js",
                "~/Scripts/controls/customsortable.js",
                "~/Scripts/helpers/helper.js",
                "~/Scripts/helpers/windowhelper.js",
                "~/Scripts/helpers/authhelper.js",
                "~/Scripts/controls/notifications.js",
                "~/Scripts/arrayex.js",
                "~/Scripts/modeal.popup.js",
                "~/Scripts/activation.js",
                "~/Scripts/timeline.js",
                "~/Scripts/splitter.js",
                "~/Scripts/date.js",
                "~/Scripts/uploadFile.js",
                "~/Scripts/formtohtml/DisplayErrorMessage.js",
                "~/Scripts/formtohtml/App.js",
                "~/Scripts/jquery-ui-timepicker-addon.js",
                "~/Scripts/upgradeJs.js",
                "~/Scripts/syntaxHighlighter/jquery.syntax.js",
                "~/Scripts/syntaxHighlighter/jquery.syntax.cache.js",
                "~/Scripts/lazyload.js",
                "~/Scripts/codemirror/codemirror.js",
                "~/Scripts/codemirror/addons/show-hint.js"));

            // jQuery 1.7.2 is listed first because the cookie, date, throttle and qtip plugins
            // after it extend jQuery; the SignalR hub proxy and client follow.
            bundles.Add(new ScriptBundle("~/bundles/jquery").Include(
                "~/Scripts/jquery-1.7.2.min.js",
                "~/Scripts/jquery.cookie.js",
                "~/Scripts/jquery.dateFormat-1.0.js",
                "~/Scripts/json2.js",
                "~/Scripts/jquery.ba-throttle-debounce.js",
                "~/Scripts/jquery.qtip-1.0.0-rc3.min.js",
                "~/signalr/hubs",
                "~/Scripts/jquery.signalR-1.1.3.js"));

            // jQuery UI 1.10.3, then the widgets and plugins built on it, including the
            // jPlayer-based player control.
            bundles.Add(new ScriptBundle("~/bundles/jqueryui").Include(
                "~/Scripts/jquery-ui-1.10.3.js",
                "~/Scripts/jquery.effects.core.js",
                "~/Scripts/jquery.dynatree.js",
                "~/Scripts/jquery-ui-fullscreen-button-for-dialog.js",
                "~/Scripts/jquery.loadmask.js",
                "~/Scripts/jquery.ui.widget.js",
                "~/Scripts/jquery.fileupload.js",
                "~/Scripts/jquery.history.js",
                "~/Scripts/jquery.iframe-transport.js",
                "~/Scripts/jPlayer/jquery.jplayer.min.js",
                "~/Scripts/controls/playerControl.js",
                "~/Scripts/jquery.weekcalendar.js"));

            // Wildcards take every file whose name starts with the given prefix, so the
            // unobtrusive and validate scripts are included without naming versions.
            bundles.Add(new ScriptBundle("~/bundles/jqueryval").Include(
                "~/Scripts/jquery.unobtrusive*",
                "~/Scripts/jquery.validate*"));

            // modernizr-* matches the versioned Modernizr file, so updating that file needs no
            // change here.
            bundles.Add(new ScriptBundle("~/bundles/modernizr").Include(
                "~/Scripts/modernizr-*"));

            // Landing page styles: a .less source plus the jQuery UI theme and the dialog
            // full-screen button styles.
            bundles.Add(new StyleBundle("~/LandingCss").Include(
                "~/Content/landing.less",
                "~/Content/jquery-ui-1.10.3.css",
                "~/Content/jquery-ui-fullscreen-button-for-dialog.css"));

            // The landing page loads only the shared helper script.
            bundles.Add(new ScriptBundle("~/LandingScripts").Include(
                "~/Scripts/helpers/helper.js"));

            // Main site styles: site.less first, then the library and per-feature stylesheets.
            bundles.Add(new StyleBundle("~/css_v1.1").Include(
                "~/Content/site.less",
                "~/Content/jquery-ui-1.10.3.css",
                "~/Content/DynaTree/ui.dynatree.css",
                "~/Content/Timeline/timeline.css",
                "~/Content/jquery-ui-fullscreen-button-for-dialog.css",
                "~/Content/CallHistory/callHistory.css",
                "~/Content/jquery.loadmask.css",
                "~/Content/jquery-ui-timepicker-addon.css",
                "~/Content/jquery.qtip.css",
                "~/Content/weekcalendar.css",
                "~/Content/codemirror.css",
                "~/Content/show-hint.css"));
        }
    }
}
