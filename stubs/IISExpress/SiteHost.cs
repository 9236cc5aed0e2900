// Stand-in for IIS Express (iisexpress.exe): the part that lives in the site's ASP.NET application domain,
// takes requests from HttpListener and hands them to HttpRuntime through a SimpleWorkerRequest subclass.
using System;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace IISExpress
{
    public class SiteHost : MarshalByRefObject, IRegisteredObject
    {
        private HttpListener listener;

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void Listen(string[] prefixes)
        {
            HostingEnvironment.RegisterObject(this);
            listener = new HttpListener();
            foreach (string prefix in prefixes)
            {
                listener.Prefixes.Add(prefix);
            }
            listener.Start();
            listener.BeginGetContext(OnContext, null);
        }

        public void Ping()
        {
        }

        private void OnContext(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(result);
            }
            catch (Exception)
            {
                return;
            }
            listener.BeginGetContext(OnContext, null);
            try
            {
                HttpRuntime.ProcessRequest(new ListenerWorkerRequest(context));
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                context.Response.Abort();
            }
        }

        public void Stop(bool immediate)
        {
            try
            {
                listener.Close();
            }
            catch (Exception)
            {
            }
            HostingEnvironment.UnregisterObject(this);
        }
    }
}
