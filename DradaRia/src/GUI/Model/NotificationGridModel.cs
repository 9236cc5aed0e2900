/*
 * Adapts one HttpNotifier into a grid row, exposing the properties that the notification grid's
 * columns bind to by name.
 */
using log4net;
using DradaRia.Config;
using GarmeNia.ServiceLocator;
using EltaTor;
using EltaTor.Templates.Grid;

namespace DradaRia.GUI.Model
{
    class NotificationGridModel : IGridControlItem
    {
        /// <summary>
        /// A row's identity is its API extension, so deletions from the grid send API extensions.
        /// </summary>
        public string ID
        {
            get { return ApiExtension; }
        }

        public ActionLink ConfigLink { get; set; }
        public string ApiExtension { get; set; }
        public string IncomingCallUrl { get; set; }
        public string IncomingMessageUrl { get; set; }
        public string ErrorUrl { get; set; }

        public NotificationGridModel(ActionLink configLink, HttpNotifier httpNotifier)
        {
            ConfigLink = configLink;
            ApiExtension = httpNotifier.ApiExtension;
            // Null or empty URLs are shown as "Undefined". ErrorUrl is copied unchanged.
            IncomingCallUrl = "Undefined";
            IncomingMessageUrl = "Undefined";
            if (!string.IsNullOrEmpty(httpNotifier.IncomingCallUrl))
                IncomingCallUrl = httpNotifier.IncomingCallUrl;
            if (!string.IsNullOrEmpty(httpNotifier.IncomingMessageUrl))
                IncomingMessageUrl = httpNotifier.IncomingMessageUrl;
            ErrorUrl = httpNotifier.ErrorUrl;
        }
    }
}
