/*
 * Runs the HTTP API as a core service. It starts and stops the HTTP server and links each API
 * extension to an HttpExtensionClient when a notifier configuration exists for that extension. The
 * constructor registers the call-routing interceptor, subscribes to HTTP settings and notifier
 * collection changes, and starts the session notifier. Start and Stop are guarded by an atomic
 * flag, and switching the Enabled setting calls them. Extension and notifier events add and remove
 * client links as the configuration changes.
 */
using log4net;
using DradaRia.Config;
using DradaRia.HttpListener;
using DradaRia.Log;
using VeltaBex;
using VeltaBex.ApiExtension;
using VeltaBex.Config.HTTP;
using GarmeNia;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using System.Threading;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Services;

namespace DradaRia
{
    [Export(typeof(IHttpService))]
    [Export(typeof(ICoreService))]
    public class HttpService : IHttpService, ICoreService
    {
        /// <summary>
        /// Value reported by GetAPIVersion.
        /// </summary>
        private const string APIVersion = "1.0.1";

        private readonly ILog logger;
        private readonly IHttpConfigStore configStore;
        private readonly IHttpNotifierConfigStore _notifierConfigStore;
        /// <summary>
        /// Holds 1 while started and 0 otherwise. It is an int so Interlocked.Exchange can test and
        /// set it in one atomic step, which makes repeated Start or Stop calls no-ops.
        /// </summary>
        private int isStarted;
        /// <summary>
        /// Set once the container event handlers are attached. Those handlers are anonymous and
        /// never removed, so this flag stops later Start calls from adding them again.
        /// </summary>
        private int handlersAttached;
        /// <summary>
        /// Clients stored under their extension ID.
        /// </summary>
        private ConcurrentDictionary<string, HttpExtensionClient> _extensionClients;
        private HttpServer httpServer;
        private readonly IExtensionContainer extensionContainer;
        private HttpCallRoutingInterceptor callRoutingInterceptor;
        private SessionNotifier sessionNotifier;

        private object sync = new object();

        public HttpService()
        {
            logger = LogManager.GetLogger("DradaRia");
            LogMessageSource.RegisterLogCodes();
            logger.LogWithCode(LogCodes.InfoServiceIntializing);
            callRoutingInterceptor = new HttpCallRoutingInterceptor();
            configStore = ServiceLocator.GetService<IHttpConfigStore>();
            extensionContainer = ServiceLocator.GetService<IExtensionContainer>();
            _extensionClients = new ConcurrentDictionary<string, HttpExtensionClient>();
            _notifierConfigStore = ServiceLocator.GetService<IHttpNotifierConfigStore>();
            httpServer = new HttpServer();
            var dialplanProvider = ServiceLocator.GetService<IPhoneSystemDialplanProvider>();
            dialplanProvider.RegisterInterceptor(callRoutingInterceptor);
            configStore.SettingsChanged += _configStore_SettingsChanged;
            _notifierConfigStore.CollectionItemAdded += NotifierConfigStoreOnCollectionItemAdded;
            _notifierConfigStore.CollectionItemRemoved += NotifierConfigStoreOnCollectionItemRemoved;
            _notifierConfigStore.CollectionItemModified += NotifierConfigStoreOnCollectionItemModified;
            logger.LogWithCode(LogCodes.InfoServiceIntialized);
            sessionNotifier = new SessionNotifier();
            sessionNotifier.Start();
        }

        /// <summary>
        /// When a notifier is edited, the client is removed from the extension the notifier named
        /// before and set on the extension it names now. For the same extension, this replaces the
        /// client with one built from the new configuration.
        /// </summary>
        private void NotifierConfigStoreOnCollectionItemModified(object sender, ConfigurationChangedEventArgs<HttpNotifier> e)
        {
            IApiExtension oldExtension = extensionContainer.GetExtension(e.OldConfig.ApiExtension) as IApiExtension;
            if (oldExtension != null)
            {
                UnsetClient(oldExtension);
            }
            IApiExtension newExtension = extensionContainer.GetExtension(e.NewConfig.ApiExtension) as IApiExtension;
            if (newExtension != null)
            {
                SetClient(newExtension);
            }
        }

        private void NotifierConfigStoreOnCollectionItemAdded(object sender, HttpNotifier httpNotifier)
        {
            IApiExtension extension = extensionContainer.GetExtension(httpNotifier.ApiExtension) as IApiExtension;
            if (extension != null)
            {
                SetClient(extension);
            }
        }

        private void NotifierConfigStoreOnCollectionItemRemoved(object sender, HttpNotifier httpNotifier)
        {
            IApiExtension extension = extensionContainer.GetExtension(httpNotifier.ApiExtension) as IApiExtension;
            if (extension != null)
            {
                UnsetClient(extension);
            }
        }


        /// <summary>
        /// Acts only when Enabled changes value. If the flag keeps its value, nothing happens.
        /// </summary>
        private void _configStore_SettingsChanged(object sender, ConfigurationChangedEventArgs<HttpSettings> e)
        {
            if (e.NewConfig.Enabled && !e.OldConfig.Enabled)
            {
                Start();
            }
            else if (!e.NewConfig.Enabled && e.OldConfig.Enabled)
            {
                Stop();
            }
        }

        public void Start()
        {
            // A disabled service never starts, whatever isStarted holds.
            if (!configStore.Settings.Enabled)
            {
                return;
            }
            // Only the caller that swaps 0 for 1 proceeds. A second Start while the service is
            // running returns here.
            if (Interlocked.Exchange(ref isStarted, 1) != 0)
            {
                return;
            }
            logger.LogWithCode(LogCodes.InfoServiceStarting);

            foreach (IExtensionBase extension in extensionContainer.GetExtensions())
            {
                if (extension is IApiExtension)
                {
                    SetClient((IApiExtension)extension);
                }
            }
            if (Interlocked.Exchange(ref handlersAttached, 1) == 0)
            {
            // These handlers outlive Stop, so each one checks isStarted and ignores extension
            // changes while the service is stopped.
            extensionContainer.ExtensionAdded += (sender, e) =>
            {
                if (Volatile.Read(ref isStarted) == 1 && e.Item is IApiExtension)
                {
                    SetClient((IApiExtension)e.Item);
                }
            };
            extensionContainer.ExtensionRemoved += (sender, e) =>
            {
                if (Volatile.Read(ref isStarted) == 1 && e.Item is IApiExtension)
                {
                    UnsetClient((IApiExtension)e.Item);
                }
            };
            }

            httpServer.Start();

            logger.LogWithCode(LogCodes.InfoServiceStarted);
        }

        private void SetClient(IApiExtension ext)
        {
            // Extensions without a notifier configuration get no client.
            var cfg = _notifierConfigStore.Get(ext.ExtensionID);
            if (cfg == null)
            {
                return;
            }
            logger.LogWithCode(LogCodes.InfoNotifierAdded, ext.ExtensionID);
            HttpExtensionClient client = new HttpExtensionClient(ext, cfg);
            _extensionClients.TryAdd(ext.ExtensionID, client);
            ext.SetClient(client);
        }

        private void UnsetClient(IApiExtension ext)
        {
            logger.LogWithCode(LogCodes.InfoNotifierRemoved, ext.ExtensionID);
            HttpExtensionClient client;
            // Runs whether or not a client was stored. In either case the extension's client is
            // set to null.
            _extensionClients.TryRemove(ext.ExtensionID, out client);
            ext.SetClient(null);
        }


        public void Stop()
        {
            // Only a call that finds the flag at 1 stops the service. Stopping twice, or before
            // Start, returns here.
            if (Interlocked.Exchange(ref isStarted, 0) != 1)
            {
                return;
            }

            logger.LogWithCode(LogCodes.InfoServiceStopping);

            foreach (IExtensionBase extension in extensionContainer.GetExtensions())
            {
                if (extension is IApiExtension)
                {
                    UnsetClient((IApiExtension)extension);
                }
            }

            httpServer.Stop();
            logger.LogWithCode(LogCodes.InfoServiceStopped);
        }

        public string GetAPIVersion()
        {
            return APIVersion;
        }
    }
}
