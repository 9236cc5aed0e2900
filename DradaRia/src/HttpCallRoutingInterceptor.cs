using System;
using System.Linq;
using System.Xml.Linq;
using DradaRia.Config;
using DradaRia.Notification;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Dialplan;
using VeltaBex;
using VeltaBex.GartaTor.Notifications;

namespace DradaRia
{
    /// <summary>
    /// Asks HttpSettings.RoutingInterceptionUrl where a call goes; a &lt;Route Destination=".." /&gt; answer
    /// gives the destination, anything else leaves the call to the dialplan.
    /// </summary>
    class HttpCallRoutingInterceptor : ICallRoutingInterceptor
    {
        public string Name
        {
            get { return "HTTP API"; }
        }

        public IDialplanResult GetDestination(RouteInfo routeInfo)
        {
            var url = ServiceLocator.GetService<IHttpConfigStore>().Settings.RoutingInterceptionUrl;
            if (string.IsNullOrEmpty(url))
                return null;
            var response = ServiceLocator.GetService<IHttpNotificationSender>().SendNotificationWaitResponse(new RoutingInterceptionNotification(routeInfo), url);
            if (string.IsNullOrEmpty(response))
                return null;
            XElement route;
            try
            {
                route = XElement.Parse(response).DescendantsAndSelf().FirstOrDefault(x => x.Name.LocalName.Equals("Route", StringComparison.OrdinalIgnoreCase));
            }
            catch (Exception)
            {
                return null;
            }
            var target = Attr(route, "Destination");
            if (string.IsNullOrEmpty(target))
                return null;
            int ringTime;
            var destination = new Destination(target);
            destination.DialInfo = new DialInfo(Attr(route, "DialedNumber") ?? target, Attr(route, "CallerId") ?? routeInfo.DialInfo.CallerID);
            if (int.TryParse(Attr(route, "RingTime"), out ringTime))
                destination.RingTime = ringTime;
            return destination;
        }

        private static string Attr(XElement element, string name)
        {
            var attribute = element == null ? null : element.Attributes().FirstOrDefault(a => a.Name.LocalName.Equals(name, StringComparison.OrdinalIgnoreCase));
            return attribute == null ? null : attribute.Value;
        }
    }
}
