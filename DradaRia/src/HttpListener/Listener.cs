/*
 * Wraps System.Net.HttpListener and turns each incoming HTTP request into a RequestReceived event.
 * Start creates a new listener from the configured prefixes, starts it and posts one asynchronous
 * accept. ProcessRequest completes that accept, posts the next one, then raises the event with the
 * request text and a new GUID request id. Start and Stop are serialized on _sync, and clearing
 * _isRunning ends the accept chain. A settings change that adds or removes a prefix restarts the
 * listener.
 */
using log4net;
using log4net.Repository.Hierarchy;
using DradaRia.Config;
using DradaRia.Log;
using VeltaBex.Config.HTTP;
using GarmeNia;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;
using EltaTor;
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace DradaRia.HttpListener
{
    public class Listener
    {
        private System.Net.HttpListener _listener;
        private IHttpConfigStore _configStore;
        private ILog _logger;
        private object _sync;
        /// <summary>
        /// Checked before each new accept is posted. Stop clears it so ProcessRequest does not
        /// re-arm a closed listener.
        /// </summary>
        private bool _isRunning;
        public event EventHandler<ReceivedRequestEventArgs> RequestReceived;

        public Listener()
        {
            _logger = LogManager.GetLogger("DradaRia");
            _configStore = ServiceLocator.GetService<IHttpConfigStore>();
            _configStore.SettingsChanged += ConfigStoreOnSettingsChanged;
            _sync = new object();
        }

        /// <summary>
        /// Restarts only when the set of prefixes differs in either direction. A change that only
        /// reorders prefixes, or that touches other settings, leaves the listener running.
        /// </summary>
        private void ConfigStoreOnSettingsChanged(object sender, ConfigurationChangedEventArgs<HttpSettings> e)
        {
            bool changed = false;
            foreach (string prefix in e.NewConfig.Prefixes)
            {
                if (!e.OldConfig.Prefixes.Contains(prefix))
                {
                    changed = true;
                }
            }
            foreach (string prefix in e.OldConfig.Prefixes)
            {
                if (!e.NewConfig.Prefixes.Contains(prefix))
                {
                    changed = true;
                }
            }
            if (changed)
            {
                _logger.LogWithCode(LogCodes.InfoListenerRestart);
                Stop();
                Start();
            }
        }

        /// <summary>
        /// Creates a new HttpListener on every call, so each Start uses only the current prefixes.
        /// Exceptions are logged and end the method early.
        /// </summary>
        private void InitListener()
        {
            _logger.LogWithCode(LogCodes.DebugHttpListenerInitializing);

            HttpSettings config = _configStore.Settings;
            try
            {
                
                _listener = new System.Net.HttpListener();
                _logger.LogWithCode(LogCodes.InfoAuthTypeSetTo, _listener.AuthenticationSchemes);
                foreach (string item in config.Prefixes)
                {
                    StringBuilder sb = new StringBuilder();
                    string trimmedItem = item.Trim();
                    if (!trimmedItem.StartsWith("http://"))
                    {
                        sb.Append("http://");
                    }
                    sb.Append(trimmedItem);
                    if (!trimmedItem.EndsWith("/"))
                    {
                        sb.Append("/");
                    }
                    _logger.LogWithCode(LogCodes.DebugAddUriPrefix, sb);
                    _listener.Prefixes.Add(sb.ToString());
                }
                _logger.LogWithCode(LogCodes.DebugHttpListenerInitialized);
            }
            catch (Exception ex)
            {
                _logger.LogWithCode(LogCodes.ErrorCannotInitializeHttpListener, ex.Message);
            }
        }

        public void Start()
        {
            lock (_sync)
            {
                // Removing before adding keeps a single subscription, whether Start follows the
                // constructor's subscription or a Stop that removed it.
                _configStore.SettingsChanged -= ConfigStoreOnSettingsChanged;
                _configStore.SettingsChanged += ConfigStoreOnSettingsChanged;
                InitListener();
                _logger.LogWithCode(LogCodes.InfoHttpListenerStarting);
                try
                {
                    _listener.Start();
                }
                catch (Exception ex)
                {
                    _logger.LogWithCode(LogCodes.WarnHttpListenerCannotStart, ex.Message);
                    // When starting fails, no accept is posted and the listener stays idle until
                    // the next Start.
                    return; 
                }
                _isRunning = true;
                BeginGetContext();
                _logger.LogWithCode(LogCodes.InfoHttpListenerStarted);
            }
        }

        public void Stop()
        {
            lock (_sync)
            {
                _logger.LogWithCode(LogCodes.InfoHttpListenerStopping);
                // Stop detaches the settings handler and Start attaches it again, including during
                // a restart triggered from the handler itself.
                _configStore.SettingsChanged -= ConfigStoreOnSettingsChanged;
                _isRunning = false;
                try
                {
                    // Before the first Start, _listener is null, and a listener that failed to
                    // start may throw here. Both cases end in the empty catch.
                    _listener.Stop();
                    _listener.Close();
                }
                catch (Exception)
                {
                    // if the listener could not start there is no need to stop
                }
            }
        }

        /// <summary>
        /// Posts one asynchronous accept. ProcessRequest runs when a request arrives.
        /// </summary>
        private void BeginGetContext()
        {
            if (_isRunning)
            {
                try
                {
                    _listener.BeginGetContext(ProcessRequest, _listener);
                }
                catch (Exception)
                {
                    // if the listener could not start there is no need to stop their processing
                }
            }
        }

        private void ProcessRequest(IAsyncResult result)
        {
            string data;
            IPEndPoint remoteAddress;
            HttpListenerContext context;
            string requestId = Guid.NewGuid().ToString();
            try
            {
                // Callbacks can still fire after Stop. The IsListening check and the catch below
                // end them without raising the event.
                if (!_listener.IsListening)
                {
                    return;
                }
                context = _listener.EndGetContext(result);
                remoteAddress = context.Request.RemoteEndPoint;
                _logger.LogWithCode(LogCodes.DebugIncomingHttpRequest, context.Request.HttpMethod, remoteAddress, requestId);
                data = GetDecodedData(context.Request);
            }
            catch (Exception ex)
            {
                _logger.LogWithCode(LogCodes.WarnIncomingrequestCannotProccess, requestId, ex.Message);
                return;
            }
            finally
            {
                // Runs on every path, including the early returns, so a failed request does not
                // stop later ones from being accepted. The next accept is posted before the event
                // is raised, so handlers for different requests can run at the same time.
                BeginGetContext();
            }
            ReceivedRequestEventArgs eventArgs = new ReceivedRequestEventArgs(context, data, remoteAddress, requestId);
            OnRequestReceived(eventArgs);
        }

        /// <summary>
        /// A GET request yields the raw URL with surrounding '/' and '?' trimmed, so '/?id=5' gives
        /// 'id=5'. Other methods yield the body decoded with the request's content encoding.
        /// </summary>
        private string GetDecodedData(HttpListenerRequest request)
        {
            string data = request.RawUrl.Trim( '/','?');
            if (request.HttpMethod.Equals("GET"))
            {
                return data;
            }
            try
            {
                // ContentLength64 is -1 when the length is unknown, as with chunked bodies. The
                // loop then reads nothing and the result is an empty string.
                long remaining = request.ContentLength64;
                using (MemoryStream body = new MemoryStream())
                {
                    byte[] chunk = new byte[8192];
                    int read;
                    // Each read asks for at most the remaining byte count. A read of 0 means the
                    // client ended the body early, and the bytes read so far are decoded.
                    while (remaining > 0 && (read = request.InputStream.Read(chunk, 0, (int)Math.Min(chunk.Length, remaining))) > 0)
                    {
                        body.Write(chunk, 0, read);
                        remaining -= read;
                    }
                    // GetBuffer can be longer than the written data, so only body.Length bytes are
                    // decoded.
                    return request.ContentEncoding.GetString(body.GetBuffer(), 0, (int)body.Length);
                }
            }
            catch (Exception)
            {}
            // A read or decode error also yields an empty string, and the event is still raised
            // with it.
            return string.Empty;
        }
        
        private void OnRequestReceived(ReceivedRequestEventArgs args)
        {
            // Copying the delegate first avoids a null call if the last handler unsubscribes
            // between the check and the invocation.
            EventHandler<ReceivedRequestEventArgs> localEvent = RequestReceived;
            if (localEvent != null)
            {
                localEvent(this, args);
            }
        }
    }
}
