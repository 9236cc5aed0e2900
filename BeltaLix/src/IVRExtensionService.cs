/*
 * Keeps the PBX extension container in step with the stored extension configurations by creating,
 * updating or removing IVRExtension objects. Start first loads every stored configuration, then
 * subscribes to the store's add, remove and modify events, and each handler funnels into
 * AddExtension or RemoveExtension. Both helpers look extensions up by the configuration's ID, so
 * that ID is what ties a configuration to its live extension.
 */
using System.ComponentModel.Composition;
using VeltaBex.Config.GartatorExtension;
using GarmeNia;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;
using Ozeki.Common.MEF;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Services;

namespace BeltaLix
{
    [Export(typeof (ICoreService))]
    class IVRExtensionService : ICoreService
    {
        private IGartaTorExtensionConfigStore gartatorExtensionConfigStore;
        private IExtensionContainer extensionContainer;

        public IVRExtensionService()
        {
            // Both dependencies come from the service locator at construction, so they must
            // already be registered when this service is created.
            extensionContainer = ServiceLocator.GetService<IExtensionContainer>();
            gartatorExtensionConfigStore = ServiceLocator.GetService<IGartaTorExtensionConfigStore>();
        }

        public void Start()
        {
            // Existing configurations are loaded before the event subscriptions, so items that
            // arrive afterwards are handled by the event handlers instead.
            foreach (var config in gartatorExtensionConfigStore.GetAll())
            {
                AddExtension(config);
            }
            gartatorExtensionConfigStore.CollectionItemAdded += gartatorExtensionConfigStore_CollectionItemAdded;
            gartatorExtensionConfigStore.CollectionItemRemoved += gartatorExtensionConfigStore_CollectionItemRemoved;
            gartatorExtensionConfigStore.CollectionItemModified += gartatorExtensionConfigStore_CollectionItemModified;
        }

        public void Stop()
        {

        }

        private void gartatorExtensionConfigStore_CollectionItemAdded(object sender, GartaTorExtensionConfig e)
        {
            AddExtension(e);
        }

        private void gartatorExtensionConfigStore_CollectionItemRemoved(object sender, GartaTorExtensionConfig e)
        {
            RemoveExtension(e);
        }

        private void gartatorExtensionConfigStore_CollectionItemModified(object sender, ConfigurationChangedEventArgs<GartaTorExtensionConfig> e)
        {
            // An enabled configuration updates the live extension in place, or creates it if it is
            // missing; a disabled one removes it.
            if (e.NewConfig.Enabled == true)
            {
                AddExtension(e.NewConfig);
            }
            else
            {
                RemoveExtension(e.NewConfig);
            }
        }

        private void AddExtension(GartaTorExtensionConfig config)
        {
            if (config.Enabled == false)
            {
                return;
            }
            // If an extension with this ID is already an IVRExtension, it is modified rather than
            // replaced. If it is some other type, it is left untouched and nothing is added.
            IExtensionBase extension = extensionContainer.GetExtension(config.ID);
            if (extension == null)
            {
                extensionContainer.TryAddExtension(new IVRExtension(config));
            }
            else if (extension is IVRExtension)
            {
                (extension as IVRExtension).Modify(config);
            }
        }

        private void RemoveExtension(GartaTorExtensionConfig config)
        {
            // Removal matches by ID only, so whatever extension holds that ID is removed, whatever
            // its type. An unknown ID does nothing.
            IExtensionBase extension = extensionContainer.GetExtension(config.ID);
            if (extension != null)
            {
                extensionContainer.TryRemoveExtension(extension);
            }
        }
    }
}
