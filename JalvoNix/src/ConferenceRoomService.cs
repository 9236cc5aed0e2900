/*
 * Keeps one PBX extension for each enabled conference room configuration, in step with the config
 * store. The constructor gets the extension container, config store and call manager from the
 * service locator. Start builds extensions for every stored config and then subscribes to the
 * store's add, remove and modify events. Stop unsubscribes before it removes the extensions. Each
 * created extension is registered in the extension container and also tracked in the
 * conferenceRooms list. The event handlers search that list by ExtensionID to find what to modify
 * or remove.
 */
using log4net;
using Ozeki.VoIP.PBX.Services;
using JalvoNix.GUI;
using JalvoNix.Log;
using VeltaBex.Config.ConferenceRoom;
using VeltaBex.GUI.Abstract;
using GarmeNia;
using GarmeNia.Concurrent;
using GarmeNia.Settings;
using System;
using System.ComponentModel.Composition;
using System.Linq;

namespace JalvoNix
{
    /// <summary>
    /// Exported through MEF as ICoreService, so the host can discover the service and call Start
    /// and Stop.
    /// </summary>
    [Export(typeof(ICoreService))]
    public class ConferenceRoomService:
        ICoreService
    {
        private ILog logger;
        private IExtensionContainer extensionContainer;
        private ICallManager callManager;

        private IConferenceRoomConfigStore conferenceRoomConfigStore;
        /// <summary>
        /// Holds the extensions this service created. Lookups match ExtensionID against a config's
        /// ID, and every entry with a matching ID is handled, not only the first.
        /// </summary>
        private ConcurrentList<ConferenceRoomExtension> conferenceRooms;

        public ConferenceRoomService()
        {
            logger = LogManager.GetLogger("ConferenceRoomService");
            // Registers the coded message texts before the first LogWithCode call below.
            LogMessageSource.RegisterLogCodes();
            logger.LogWithCode(LogCodes.InfoServiceIntializing);

            extensionContainer = GarmeNia.ServiceLocator.ServiceLocator.GetService<IExtensionContainer>();
            conferenceRoomConfigStore = GarmeNia.ServiceLocator.ServiceLocator.GetService<IConferenceRoomConfigStore>();
            callManager = GarmeNia.ServiceLocator.ServiceLocator.GetService<ICallManager>();
            conferenceRooms = new ConcurrentList<ConferenceRoomExtension>();
            logger.LogWithCode(LogCodes.InfoServiceIntialized);
        }
        public void Start()
        {
            logger.LogWithCode(LogCodes.InfoCRoomStarting);
            InitializeConferenceRoom();

            conferenceRoomConfigStore.CollectionItemAdded += conferenceRoomConfigStore_ConferenceRoomConfigAdded;
            conferenceRoomConfigStore.CollectionItemRemoved += conferenceRoomConfigStore_ConferenceRoomConfigRemoved;
            conferenceRoomConfigStore.CollectionItemModified += conferenceRoomConfigStore_ConferenceRoomConfigModified;
            logger.LogWithCode(LogCodes.InfoCRoomStarted);
        }

        public void Stop()
        {
            logger.LogWithCode(LogCodes.InfoCRoomStopping);
            // The handlers are detached first, so no store event can add or modify a room while
            // the rooms are being closed.
            conferenceRoomConfigStore.CollectionItemAdded -= conferenceRoomConfigStore_ConferenceRoomConfigAdded;
            conferenceRoomConfigStore.CollectionItemRemoved -= conferenceRoomConfigStore_ConferenceRoomConfigRemoved;
            conferenceRoomConfigStore.CollectionItemModified -= conferenceRoomConfigStore_ConferenceRoomConfigModified;

            CloseConferenceRooms();
            logger.LogWithCode(LogCodes.InfoCRoomStopped);
        }

        private void InitializeConferenceRoom()
        {
            foreach (ConferenceRoomConfig conferenceRoomConfigStoreItem in conferenceRoomConfigStore.GetAll())
            {
                AddConferenceRoom(conferenceRoomConfigStoreItem);
            }
        }

        void conferenceRoomConfigStore_ConferenceRoomConfigRemoved(object sender, ConferenceRoomConfig conferenceRoom)
        {
            // Every tracked extension whose ExtensionID equals the removed config's ID is taken
            // out of both the container and the list. A failure on one room is logged, and the
            // loop goes on to the next.
            var rooms = conferenceRooms.Where( room => room.ExtensionID == conferenceRoom.ID );

            foreach (var room in rooms)
            {
                try
                {
                    logger.LogWithCode(LogCodes.InfoCRoomRemoved, conferenceRoom.ID);
                    extensionContainer.TryRemoveExtension(room);
                    conferenceRooms.TryRemove(room);
                }
                catch (Exception ex)
                {
                    logger.LogWithCode(LogCodes.ErrorWhileRemovingExtension, ex.Message);
                }
            }
        }
        void conferenceRoomConfigStore_ConferenceRoomConfigAdded(object sender, ConferenceRoomConfig e)
        {
            AddConferenceRoom(e);
        }
        void conferenceRoomConfigStore_ConferenceRoomConfigModified(object sender, ConfigurationChangedEventArgs<ConferenceRoomConfig> e)
        {
            var newConfig = e.NewConfig;
            var extensionsToChange = conferenceRooms.Where(cr => cr.ExtensionID == newConfig.ID);

            // No tracked extension has this ID, for example a room that was disabled and is now
            // saved as enabled, so it is created from the new config instead. AddConferenceRoom
            // still skips it if the new config is disabled.
            if (!extensionsToChange.Any())
            {
                AddConferenceRoom(newConfig);
                return;
            }

            // Existing extensions are updated in place through Modify, whatever the new Enabled
            // value is.
            foreach (var extension in extensionsToChange)
            {
                extension.Modify(newConfig);
                logger.LogWithCode(LogCodes.InfoCRoomModified, extension.ExtensionID);
            }
        }

        private void AddConferenceRoom(ConferenceRoomConfig conferenceRoom)
        {
            try
            {
                // Disabled configs get no extension and are only logged, so they enter the PBX
                // only through a later add or modify event.
                if (!conferenceRoom.Enabled)
                {
                    logger.LogWithCode(LogCodes.InfoCRoomDisabled, conferenceRoom.ID);
                    return;
                }
                logger.LogWithCode(LogCodes.InfoCRoomAdded, conferenceRoom.ID);
                ConferenceRoomExtension extension = new ConferenceRoomExtension(callManager, conferenceRoom);
                // The extension is added to the list only after it is offered to the container. If
                // the constructor or TryAddExtension throws, the room is left out of the list and
                // only the exception message is logged.
                extensionContainer.TryAddExtension(extension);
                conferenceRooms.Add(extension);
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        private void CloseConferenceRooms()
        {
            foreach (var conferenceRoom in conferenceRooms)
            {
                logger.LogWithCode(LogCodes.InfoCRoomRemoved, conferenceRoom.ExtensionID);
                extensionContainer.TryRemoveExtension(conferenceRoom);
            }
            // The list is emptied after each extension is removed from the container, so a later
            // Start rebuilds everything from the store.
            conferenceRooms.Clear();
        }
    }
}
