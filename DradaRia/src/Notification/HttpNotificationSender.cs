using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using System.Web;
using DradaRia.Config;
using GarmeNia.Http;
using GarmeNia.Http.Context;
using GarmeNia.ServiceLocator;
using VeltaBex.GartaTor;

namespace DradaRia.Notification
{
    /// <summary>
    /// Posts a notification to a URL and gives back the answer (GartaTor XML), or null.
    /// </summary>
    public interface IHttpNotificationSender
    {
        string SendNotificationWaitResponse(HttpNotification notification, string url);
    }

    /// <summary>
    /// Sends the notification's HTTP parameters as a form POST and waits for the reply.
    /// </summary>
    [Export(typeof(IHttpNotificationSender))]
    class HttpNotificationSender : IHttpNotificationSender
    {
        public string SendNotificationWaitResponse(HttpNotification notification, string url)
        {
            if (notification == null || string.IsNullOrEmpty(url))
                return null;
            var parameters = notification.GetHttpParams();
            var body = string.Join("&", parameters.AllKeys.Select(k => k + "=" + HttpUtility.UrlEncode(parameters[k])));
            var request = new GarmeNia.Http.HttpRequest(url, ServiceLocator.GetService<IHttpConfigStore>().Settings.RequestTimeoutInterval);
            request.Data = Encoding.UTF8.GetBytes(body);
            if (request.Send().Status != HttpSendStatus.OK || request.Response == null)
                return null;
            return request.Response.Data;
        }
    }
}
