using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.ComponentModel.Composition.ReflectionModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using log4net;
using GarmeNia;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;
using GarmeNia.WCF;

namespace RenlaLioService
{
    /// <summary>
    /// The server: loads the plugins from Plugins/, builds the MEF container behind the
    /// ServiceLocator, publishes every WCF service on net.tcp://localhost:32103/&lt;contract&gt; and
    /// starts every core service (ZenvoNo first); Stop undoes it in reverse order.
    /// </summary>
    public class RenlaLioHost : IWCFServiceManager
    {
        private static readonly ILog logger = LogManager.GetLogger("RenlaLioService");
        private readonly string pluginDirectory;
        private readonly Dictionary<Type, ServiceHost> serviceHosts = new Dictionary<Type, ServiceHost>();
        private readonly List<ICoreService> startedServices = new List<ICoreService>();
        private readonly TcpPortSharing portSharing = new TcpPortSharing(32103);
        private TrackingExportProvider exportProvider;
        private CompositionContainer container;

        public RenlaLioHost(string installDirectory)
        {
            pluginDirectory = Path.Combine(installDirectory, "Plugins");
        }

        public void Start()
        {
            GarmeNia.Log.LogMessageSource.RegisterLogCodes();
            AppDomain.CurrentDomain.AssemblyResolve += ResolveFromPlugins;
            var catalog = new AggregateCatalog(new AssemblyCatalog(typeof(ICoreService).Assembly));
            Directory.CreateDirectory(pluginDirectory);
            foreach (var file in Directory.GetFiles(pluginDirectory, "*.dll"))
            {
                try
                {
                    var name = Path.GetFileNameWithoutExtension(file);
                    // A dll already loaded (GarmeNia, log4net, ...) is used as loaded, never a second copy.
                    var assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == name) ?? Assembly.LoadFrom(file);
                    if (assembly == typeof(ICoreService).Assembly)
                        continue;
                    var assemblyCatalog = new AssemblyCatalog(assembly);
                    var partCount = assemblyCatalog.Parts.Count();
                    catalog.Catalogs.Add(assemblyCatalog);
                    if (partCount > 0)
                        logger.InfoFormat("Plugin loaded: {0} ({1} parts)", Path.GetFileName(file), partCount);
                }
                catch (Exception ex)
                {
                    logger.Warn(string.Format("Plugin {0} not loaded: {1}", Path.GetFileName(file), ex.Message), ex);
                }
            }

            portSharing.Start();
            exportProvider = new TrackingExportProvider(catalog);
            container = new CompositionContainer(CompositionOptions.IsThreadSafe, exportProvider);
            exportProvider.SourceProvider = container;
            container.ComposeExportedValue<IWCFServiceManager>(this);
            ServiceLocator.SetServiceResolver(new PhoneSystemServiceResolver(container));

            foreach (var export in container.GetExports<object, IWCFContract>())
            {
                try
                {
                    RegisterService(new ServiceInfo(export.Metadata.WCFServiceType, export.Metadata.WCFContractType, export.Metadata.PerCall));
                }
                catch (Exception ex)
                {
                    logger.Error(string.Format("WCF service {0} not published: {1}", export.Metadata.WCFServiceType, ex.Message), ex);
                }
            }

            // ZenvoNo builds the PBX services the others use, so it is created and started first.
            var partTypes = catalog.Parts.SelectMany(p => p.ExportDefinitions.Select(d => new { d, type = ReflectionModelServices.GetPartType(p).Value }))
                .ToDictionary(x => x.d, x => x.type);
            var coreServices = new ContractBasedImportDefinition(AttributedModelServices.GetContractName(typeof(ICoreService)),
                AttributedModelServices.GetTypeIdentity(typeof(ICoreService)), null, ImportCardinality.ZeroOrMore, false, false, CreationPolicy.Any);
            foreach (var export in container.GetExports(coreServices).OrderBy(e => partTypes.ContainsKey(e.Definition) && partTypes[e.Definition].Name == "ZenvoNo" ? 0 : 1))
            {
                try
                {
                    var service = (ICoreService)export.Value;
                    service.Start();
                    startedServices.Add(service);
                    logger.InfoFormat("Core service started: {0}", service.GetType().FullName);
                }
                catch (Exception ex)
                {
                    logger.Error(string.Format("Core service {0} not started: {1}", export.Definition, ex.Message), ex);
                }
            }
            logger.Info("RenlaLioService started.");
        }

        public void Stop()
        {
            for (int i = startedServices.Count - 1; i >= 0; i--)
            {
                try
                {
                    startedServices[i].Stop();
                    logger.InfoFormat("Core service stopped: {0}", startedServices[i].GetType().FullName);
                }
                catch (Exception ex)
                {
                    logger.Error(string.Format("Core service {0} not stopped cleanly: {1}", startedServices[i].GetType().FullName, ex.Message), ex);
                }
            }
            startedServices.Clear();
            foreach (var contract in serviceHosts.Keys.ToList())
            {
                UnregisterService(new ServiceInfo(null, contract, true));
            }
            portSharing.Stop();
            exportProvider.SaveConfigStores();
            container.Dispose();
            ServiceLocator.ResetServiceResolver();
            AppDomain.CurrentDomain.AssemblyResolve -= ResolveFromPlugins;
            logger.Info("RenlaLioService stopped.");
        }

        public void RegisterService(ServiceInfo serviceInfo)
        {
            var address = "net.tcp://localhost:32103/" + serviceInfo.WCFContractType.FullName;
            var host = new ServiceHost(serviceInfo.WCFServiceType);
            host.Description.Behaviors.Find<ServiceBehaviorAttribute>().InstanceContextMode =
                serviceInfo.PerCall ? InstanceContextMode.PerCall : InstanceContextMode.Single;
            // Mono's defaults are .NET 3.5's (10 sessions): the limits .NET Framework 4.8 has by default.
            host.Description.Behaviors.Add(new ServiceThrottlingBehavior { MaxConcurrentCalls = 16 * Environment.ProcessorCount,
                MaxConcurrentSessions = 100 * Environment.ProcessorCount, MaxConcurrentInstances = 116 * Environment.ProcessorCount });
            // The same binding the clients get from WCFChannelFactory.
            var binding = (Binding)typeof(WCFChannelFactory).GetMethod("CreateBinding", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { serviceInfo.WCFContractType.FullName });
            host.AddServiceEndpoint(serviceInfo.WCFContractType, binding, address, portSharing.Add(new Uri(address)));
            host.Open();
            // Mono's ServiceHost.Open leaves a transaction of its own as the thread's ambient
            // transaction; the core services started on this thread would work inside it (a
            // MySQL connection enlists in it, and its statements are never committed).
            System.Transactions.Transaction.Current = null;
            lock (serviceHosts)
            {
                serviceHosts[serviceInfo.WCFContractType] = host;
            }
            logger.InfoFormat("WCF service published: {0} ({1})", address, serviceInfo.WCFServiceType.FullName);
        }

        public void UnregisterService(ServiceInfo serviceInfo)
        {
            ServiceHost host;
            lock (serviceHosts)
            {
                if (!serviceHosts.TryGetValue(serviceInfo.WCFContractType, out host))
                    return;
                serviceHosts.Remove(serviceInfo.WCFContractType);
            }
            portSharing.Remove(new Uri("net.tcp://localhost:32103/" + serviceInfo.WCFContractType.FullName));
            try
            {
                host.Close(TimeSpan.FromSeconds(5));
            }
            catch (Exception)
            {
                host.Abort();
            }
        }

        private Assembly ResolveFromPlugins(object sender, ResolveEventArgs args)
        {
            var file = Path.Combine(pluginDirectory, new AssemblyName(args.Name).Name + ".dll");
            return File.Exists(file) ? Assembly.LoadFrom(file) : null;
        }

        /// <summary>
        /// Hands out the catalog's exports and remembers the config stores among the values made,
        /// so their delayed save (AbstractConfigStore writes 20 s after a change) can be done at stop.
        /// </summary>
        private class TrackingExportProvider : ExportProvider
        {
            private readonly CatalogExportProvider inner;
            private readonly List<object> configStores = new List<object>();

            public TrackingExportProvider(ComposablePartCatalog catalog)
            {
                inner = new CatalogExportProvider(catalog, true);
            }

            public ExportProvider SourceProvider
            {
                set { inner.SourceProvider = value; }
            }

            protected override IEnumerable<Export> GetExportsCore(ImportDefinition definition, AtomicComposition atomicComposition)
            {
                IEnumerable<Export> exports;
                inner.TryGetExports(definition, atomicComposition, out exports);
                return exports.Select(e => new Export(e.Definition, () => Track(e.Value))).ToList();
            }

            private object Track(object value)
            {
                if (ConfigStoreType(value) != null)
                {
                    lock (configStores)
                    {
                        if (!configStores.Any(s => ReferenceEquals(s, value)))
                            configStores.Add(value);
                    }
                }
                return value;
            }

            private static Type ConfigStoreType(object value)
            {
                var type = value == null ? null : value.GetType();
                while (type != null && !(type.IsGenericType && type.GetGenericTypeDefinition() == typeof(AbstractConfigStore<>)))
                    type = type.BaseType;
                return type;
            }

            /// <summary>
            /// Writes now what a store still has pending.
            /// </summary>
            public void SaveConfigStores()
            {
                lock (configStores)
                {
                    foreach (var store in configStores)
                    {
                        var type = ConfigStoreType(store);
                        var timer = (System.Timers.Timer)type.GetField("serializationTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(store);
                        if (timer.Enabled)
                            type.GetMethod("InternalSaveSettings", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(store, null);
                    }
                    configStores.Clear();
                }
            }
        }
    }
}
