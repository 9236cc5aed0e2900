/*
 * Keeps the PBX extension container in step with the stored IP camera configurations. It is
 * exported through MEF as an ICoreService. The constructor resolves the container and the config
 * store and subscribes to the store's add, modify and remove events, and Start creates an
 * IPCameraExtension for every enabled configuration. A modification is handled as a removal
 * followed by a re-add, so a configuration that has been disabled ends up with no extension. Every
 * change runs under one lock and swallows exceptions.
 */
using System;
using System.ComponentModel.Composition;
using Ozeki.VoIP.PBX.Services;
using GarmeNia;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;

namespace IP_Camera
{
    [Export(typeof(ICoreService))]
    public class IPCameraService : ICoreService
    {
        private IBaseCollectionConfigStore<IPCameraConfig> _collectionConfigStore;
        private IExtensionContainer _extensionContainer;
        private object _sync;

        /// <summary>
        /// Initializes a new instance of the <see cref="IPCameraService"/> class.
        /// </summary>
        public IPCameraService()
        {
            _sync = new object();
            _extensionContainer = ServiceLocator.GetService<IExtensionContainer>();
            _collectionConfigStore = ServiceLocator.GetService<IBaseCollectionConfigStore<IPCameraConfig>>();
            _collectionConfigStore.CollectionItemAdded += collectionConfigStore_CollectionItemAdded;
            _collectionConfigStore.CollectionItemModified += collectionConfigStore_CollectionItemModified;
            _collectionConfigStore.CollectionItemRemoved += collectionConfigStore_CollectionItemRemoved;
        }

        /// <summary>
        /// Method to initialize and activate the IP Camera extensions.
        /// </summary>
        private void InitializeIPCameras()
        {
            lock (_sync)
            {
                // Enabled is checked here and again in AddExtension, which also serves the store's
                // added event.
                foreach (var ipCamera in _collectionConfigStore.GetAll())
                {
                    if (ipCamera.Enabled)
                    {
                        AddExtension(ipCamera);
                    }
                }
            }
        }

        /// <summary>
        /// Method to add IP Camera extension.
        /// </summary>
        /// <param name="config"> IP Camera configuration.</param>
        private void AddExtension(IPCameraConfig config)
        {
            lock (_sync)
            {
                try
                {
                    // A disabled configuration arriving through the added or modified event
                    // creates no extension.
                    if (config.Enabled)
                    {
                        // Constructing the extension already creates its camera object, starts its
                        // timers and launches a connection test.
                        _extensionContainer.TryAddExtension(new IPCameraExtension(config));
                    }
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Method to remove IP Camera extension.
        /// </summary>
        /// <param name="config">IP Camera configuration.</param>
        private void RemoveExtension(IPCameraConfig config)
        {
            lock (_sync)
            {
                try
                {
                    // Looked up by the configuration ID; a missing entry or one of another type
                    // leaves the container unchanged.
                    var extension = _extensionContainer.GetExtension(config.ID) as IPCameraExtension;
                    if (extension != null)
                    {
                        // The extension leaves the container first and is then closed, which
                        // disposes its timers, disconnects the camera and closes its call
                        // handlers.
                        _extensionContainer.TryRemoveExtension(extension);
                        extension.Close();
                    }
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Method to modify IP Camera extension.
        /// </summary>
        /// <param name="config">IP Camera configuration.</param>
        private void ModifyExtension(IPCameraConfig config)
        {
            lock (_sync)
            {
                try
                {
                    // Both calls take _sync again on the same thread, which a C# lock allows.
                    // Example: if a camera's address changes, the old extension with that ID is
                    // closed and a new one is built from the new settings.
                    RemoveExtension(config);
                    AddExtension(config);
                }
                catch (Exception) { }
            }
        }

        private void collectionConfigStore_CollectionItemRemoved(object sender, IPCameraConfig e)
        {
            RemoveExtension(e);
        }

        private void collectionConfigStore_CollectionItemModified(object sender, ConfigurationChangedEventArgs<IPCameraConfig> e)
        {
            // Only the new configuration is used, so the existing extension is found by the new
            // configuration's ID.
            ModifyExtension(e.NewConfig);
        }

        private void collectionConfigStore_CollectionItemAdded(object sender, IPCameraConfig e)
        {
            AddExtension(e);
        }
        #region ICoreService implementation

        /// <summary>
        /// Method to start functionality when PhoneSystemService start.
        /// </summary>
        public void Start()
        {
            InitializeIPCameras();
        }

        /// <summary>
        /// Method to stop functionality when PhoneSystemService stop.
        /// </summary>
        public void Stop()
        { }
        #endregion
    }
}
