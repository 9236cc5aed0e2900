/*
 * Runs the HTTP listener that accepts API requests. It checks the client address, then checks
 * credentials and the access profile when user authentication is on. It then runs the request's
 * query in a GartaTor engine and writes the engine's result back as XML. An interlocked flag
 * guards Start and Stop. Engines stay in a concurrent list until they report Completed, and their
 * notifications and errors go out over HTTP through the notification sender, which waits for each
 * reply.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using log4net;
using DradaRia.Config;
using DradaRia.Log;
using DradaRia.Notification;
using VeltaBex;
using VeltaBex.Config.ACL;
using VeltaBex.GUI.User;
using VeltaBex.GartaTor;
using GarmeNia;
using GarmeNia.Concurrent;
using GarmeNia.Http;
using GarmeNia.ServiceLocator;


using Http = GarmeNia.Http;


namespace DradaRia.HttpListener
{
    class HttpServer
    {
        /// <summary>
        /// 1 while started and 0 otherwise. It changes only through Interlocked.Exchange, so
        /// concurrent Start or Stop calls take effect once.
        /// </summary>
        private int isStarted;
        private ILog logger;
        private Listener httpListener;
        private readonly List<string> supportedContentTypes;
        private readonly ConcurrentList<GartaTorEngine> runningEngines = new ConcurrentList<GartaTorEngine>();
        private readonly IHttpConfigStore configStore;
        private readonly IUserConfigStore users;
        private readonly IACLConfigStore acls;
        private readonly IHttpClientFilter clientFilter;
        private readonly IHttpNotificationSender httpNotificationSender;

        /// <summary>
        /// Services are resolved once here, so they must already be registered with the service
        /// locator when the server is constructed.
        /// </summary>
        public HttpServer()
        {
            configStore = ServiceLocator.GetService<IHttpConfigStore>();
            users = ServiceLocator.GetService<IUserConfigStore>();
            acls = ServiceLocator.GetService<IACLConfigStore>();
            clientFilter = ServiceLocator.GetService<IHttpClientFilter>();
            httpNotificationSender = ServiceLocator.GetService<IHttpNotificationSender>();
            supportedContentTypes = new List<string>();
            Array supportedContentTypesArray = Enum.GetValues(typeof(ContentTypes));
            foreach (object contentType in supportedContentTypesArray)
                supportedContentTypes.Add(((ContentTypes)contentType).AsString());

            logger = LogManager.GetLogger("DradaRia");
        }

        public void Start()
        {
            // Only the call that flips the flag from 0 to 1 goes on. Repeated Start calls return
            // at once.
            if (Interlocked.Exchange(ref isStarted, 1) != 0)
                return;

            // The listener is created on a pool thread, so Start returns before it exists.
            // httpListener can therefore still be null when Stop runs.
            Task.Factory.StartNew(() =>
                {
                    httpListener = new Listener();
                    httpListener.RequestReceived += HttpListener_RequestReceived;
                    httpListener.Start();
                });
        }

        private void HttpListener_RequestReceived(object sender, ReceivedRequestEventArgs e)
        {
            CommandResult commandResult;

            // Filter message source
            if (!clientFilter.IsAllowed(e.RemoteAddress.Address))
            {
                // A rejected address gets a ForbiddenAddress result, and its query is never parsed
                // or authenticated.
                commandResult = new CommandResult(ResponseCodes.ForbiddenAddress);

                SendMessageResponse(e.Context, Encoding.UTF8.GetBytes(commandResult.ToXml()),                                    
                                    ContentTypes.Plain.AsString());
                return;
            }

            // Both paths answer with the command result serialized to XML and encoded as UTF-8.
            commandResult = ProcessRequest(e.Message);
            SendMessageResponse(e.Context,
                                Encoding.UTF8.GetBytes(commandResult.ToXml()), ContentTypes.Plain.AsString());
        }

        private CommandResult ProcessRequest(string query)
        {
            // The full query string is also handed to the engine below, so the username and
            // password parameters stay in it.
            NameValueCollection queryValues = HttpUtility.ParseQueryString(query);
            string username = queryValues.Get("username"); 
            string password = queryValues.Get("password");

            // With UserAuth on, the checks run in order. A missing username or password gives
            // AuthRequired. An unknown user or wrong password gives AuthFailed. A missing access
            // profile, or one without ConfigureThroughAPI, gives ForbiddenUser.
            if (configStore.Settings.UserAuth)
            {               
                if (username == null || password == null)
                    return new CommandResult(ResponseCodes.AuthRequired);

                UserConfig config = users.Get(username);
                // Check username and password
                if (config == null || config.Password != password)
                    return new CommandResult(ResponseCodes.AuthFailed);

                var acl = acls.Get(config.AccessProfileId);
                // Check API access permission
                if (acl == null || !acl.ConfigureThroughAPI)
                    return new CommandResult(ResponseCodes.ForbiddenUser);                
            }
            

            // No running call, so don't have to define any origin call
            GartaTorEngine engine = new GartaTorEngine(new CommandContext(null, null));

            // The username is stored even when UserAuth is off, and in that case it was never
            // checked.
            if (!String.IsNullOrEmpty(username))
                engine.SetVar("auth_username", username);

            // The engine is tracked and subscribed before it runs, so events raised during
            // RunFromRequest are handled.
            runningEngines.Add(engine);
            engine.ErrorOccured += EngineOnErrorOccured;
            engine.NotificationSent += EngineOnNotificationSent;
            engine.Completed += EngineOnCompleted;
            return engine.RunFromRequest(query);
        }

        private void EngineOnCompleted(object sender, EventArgs e)
        {
            runningEngines.TryRemove((GartaTorEngine)sender);   
        }

        /// <summary>
        /// Sends synchronously and stores the reply on the event args as the engine's response.
        /// </summary>
        private void EngineOnNotificationSent(object sender, NotificationEventArgs e)
        {          
            string result = httpNotificationSender.SendNotificationWaitResponse(e.Notification, e.To);      
            e.ResponseGartaTor = result;
        }

        /// <summary>
        /// An error without its own target goes to the configured ErrorOccuredUrl. It is dropped
        /// when that URL is empty.
        /// </summary>
        private void EngineOnErrorOccured(object sender, CommandResultEventArgs e)
        {
            logger.WarnFormat("Error occured in GartaTor engine during run: "+e.CommandResult.Message);
                
            if (String.IsNullOrEmpty(e.To))
            {
                if (!string.IsNullOrEmpty(configStore.Settings.ErrorOccuredUrl))
                    httpNotificationSender.SendNotificationWaitResponse(e.CommandResult, configStore.Settings.ErrorOccuredUrl);
            }
            else
                httpNotificationSender.SendNotificationWaitResponse(e.CommandResult, e.To);
        }

        /// <summary>
        /// Sets the type and length, writes the body and closes the response. Any failure is logged
        /// with WarnCannotSendResponse and not rethrown.
        /// </summary>
        private void SendMessageResponse(HttpListenerContext context, byte[] data, string contentType)
        {
            try
            {
                context.Response.ContentType = contentType;
                context.Response.ContentLength64 = data.Length;
                using (Stream output = context.Response.OutputStream)
                    output.Write(data, 0, data.Length);

                context.Response.Close();
            }
            catch (Exception ex)
            {
                logger.LogWithCode(LogCodes.WarnCannotSendResponse, context.User, ex.Message);
            }
        }

        public void Stop()
        {
            // Goes on only if the server was started. Exceptions from stopping the listener are
            // ignored.
            if (Interlocked.Exchange(ref isStarted, 0) != 1)
                return;

            try
            {
                if(httpListener != null)
                {
                    httpListener.RequestReceived -= HttpListener_RequestReceived;
                    httpListener.Stop();
                }
            }
            catch
            {}
        }
    }
}
