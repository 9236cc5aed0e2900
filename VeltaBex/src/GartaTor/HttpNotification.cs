/*
 * Turns a notification into HTTP parameters. It reads every public property of the runtime type,
 * so subclasses' properties are included, and takes the name and string value of each one carrying
 * an HttpParam attribute.
 */
using System.Collections.Specialized;
using System.Reflection;

namespace VeltaBex.GartaTor
{
    public class HttpNotification
    {
        [HttpParam("Name of the notification request type.", "CallConnected", false, false)]
        public string NotificationName { get; set; }

        public NameValueCollection GetHttpParams()
        {
            NameValueCollection parameters = new NameValueCollection();

            PropertyInfo[] pInfos = this.GetType().GetProperties();
            foreach (PropertyInfo pInfo in pInfos)
            {
                object[] attributes = pInfo.GetCustomAttributes(true);
                foreach (object attr in attributes)
                {
                    if (attr is HttpParam)
                    {
                        object value = pInfo.GetValue(this, null);
                        // Properties that are null are left out entirely instead of being sent as
                        // empty values.
                        if (value != null)
                        {
                            parameters.Add(pInfo.Name, value.ToString());
                        }
                    }
                }
            }

            return parameters;
        }
    }
}
