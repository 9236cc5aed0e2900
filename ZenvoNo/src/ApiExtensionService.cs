using System.Linq;
using log4net;
using Ozeki.VoIP.PBX.Services;
using VeltaBex.ApiExtension;
using GarmeNia.Concurrent;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;

namespace ZenvoNo
{
    /// <summary>
    /// Keeps one API extension in the extension container per enabled "APIExtensionConfig" entry,
    /// in step with the store while started. API clients (OPS SDK, HTTP API) attach to them.
    /// </summary>
    internal class ApiExtensionService
    {
        private readonly ILog logger;
        private readonly IExtensionContainer extensionContainer;
        private readonly IAPIExtensionConfigStore configStore;
        private readonly ConcurrentList<PBXApiExtension> extensions;

        public ApiExtensionService()
        {
            logger = LogManager.GetLogger("ZenvoNo.ApiExtensionService");
            extensionContainer = ServiceLocator.GetService<IExtensionContainer>();
            configStore = ServiceLocator.GetService<IAPIExtensionConfigStore>();
            extensions = new ConcurrentList<PBXApiExtension>();
        }

        public void Start()
        {
            foreach (APIExtensionConfig config in configStore.GetAll())
                Add(config);

            configStore.CollectionItemAdded += ConfigAdded;
            configStore.CollectionItemRemoved += ConfigRemoved;
            configStore.CollectionItemModified += ConfigModified;
        }

        public void Stop()
        {
            configStore.CollectionItemAdded -= ConfigAdded;
            configStore.CollectionItemRemoved -= ConfigRemoved;
            configStore.CollectionItemModified -= ConfigModified;

            foreach (PBXApiExtension extension in extensions.ToList())
                Remove(extension.ExtensionID);
        }

        private void ConfigAdded(object sender, APIExtensionConfig config)
        {
            Add(config);
        }

        private void ConfigRemoved(object sender, APIExtensionConfig config)
        {
            Remove(config.ID);
        }

        private void ConfigModified(object sender, ConfigurationChangedEventArgs<APIExtensionConfig> e)
        {
            Remove(e.OldConfig.ID);
            Add(e.NewConfig);
        }

        private void Add(APIExtensionConfig config)
        {
            if (!config.Enabled || extensions.Any(ext => ext.ExtensionID == config.ID))
                return;

            var extension = new PBXApiExtension(config.ID);
            extensionContainer.TryAddExtension(extension);
            extensions.Add(extension);
            logger.InfoFormat("API extension {0} added", config.ID);
        }

        private void Remove(string id)
        {
            PBXApiExtension extension = extensions.FirstOrDefault(ext => ext.ExtensionID == id);
            if (extension == null)
                return;

            IApiExtensionClient client = extension.GetClient();
            if (client != null)
                client.Disconnect();

            extensionContainer.TryRemoveExtension(extension);
            extensions.TryRemove(extension);
            logger.InfoFormat("API extension {0} removed", id);
        }
    }
}
