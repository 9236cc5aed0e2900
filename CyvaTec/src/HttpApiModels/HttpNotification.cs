/*
 * Base reply shape carrying only the name of the notification.
 */
using System.Xml.Serialization;

namespace CyvaTec.HttpApiModels
{
    public class HttpNotification
    {
        public string NotificationName { get; set; }
    }
}
