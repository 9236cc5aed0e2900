/*
 * Keeps the configured SMPP server users in step with the config store and authenticates incoming
 * socket connections against them. InicializeRegisteredUsers must run first: it subscribes to the
 * store's add, modify and remove events and fills registeredUsers from the stored configs. Each
 * accepted socket gets a temporary SmppServerClient whose bind raises a login request. When the
 * login name, password and enabled flag all check out, an older session for that login is dropped,
 * the client is attached to the user extension, and the user is recorded in connectedClients. A
 * disconnect removes the user from connectedClients and also from the extension container, unless
 * the user is configured to stay there.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Net.Sockets;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;
using GarmeNia;
using GarmeNia.Util;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Services;
using log4net;
using VeltaBex.Message.SMS;
using PridaRa.Config;
using BrireRex.Log;
using BrireRex.SmppServer.SmppServerExtension;
using BrireRex.SmsProtocols.Smpp;
using BrireRex.SmsProtocols.Smpp.Network;
using BrireRex.SmsProtocols.Smpp.Session;
using BrireRex.SmsProtocols.Smpp.Session.EventArgumemts;

namespace BrireRex.SmppServer
{
    /// <summary>
    /// SmppUserManager is responsible for managing SMPP users querying data from the config service.
    /// Also manages their connection.
    /// </summary>
    [Export(typeof(ISmppServerUserManager))]
    class SmppUserManager : ISmppServerUserManager
    {
        #region Events
        /// <summary>
        /// Indicates changes in the list of the connected users
        /// </summary>
        public event EventHandler<GenericEventArgs<List<string>>> ConnectedUsersChangd;
        #endregion

        #region Private Members
        /// <summary>
        /// All the registered sms users
        /// </summary>
        private ConcurrentDictionaryEx<string, SmppServerUserExtension> registeredUsers;

        /// <summary>
        /// Hold the list of connected Smpp users
        /// </summary>
        private ConcurrentDictionaryEx<string, SmppServerUserExtension> connectedClients;

        /// <summary>
        /// Store the connected Extensions
        /// </summary>
        private IExtensionContainer extensionContainer;

        /// <summary>
        /// Service Provider for access smpp users data
        /// </summary>
        private ISmppServerConfigStore configStore;

        /// <summary>
        /// The locker helps manage atomicity
        /// </summary>
        private object locker;

        /// <summary>
        /// Responsible for logging the events in the class
        /// </summary>
        private ILog logger;

        /// <summary>
        /// Makes InicializeRegisteredUsers attach its handlers and load users only on the first
        /// call.
        /// </summary>
        private bool isInited;
        #endregion

        #region Constructors
        /// <summary>
        /// Initialize class
        /// </summary>
        public SmppUserManager()
        {

            logger = LogManager.GetLogger("SmppServerUserManager");
            connectedClients = new ConcurrentDictionaryEx<string, SmppServerUserExtension>();
            registeredUsers = new ConcurrentDictionaryEx<string, SmppServerUserExtension>();
            // Both services are resolved once here and kept for the manager's lifetime.
            configStore = ServiceLocator.GetService<ISmppServerConfigStore>();
            extensionContainer = ServiceLocator.GetService<IExtensionContainer>();
            locker = new object();

        }
        #endregion


        public void TryToAuthenticateAsClient(Socket socket)
        {
            SmppServerClient tmpclient = new SmppServerClient(socket);
            // Subscribing before receiving starts lets the login request raised by the first bind
            // reach tmpclient_LoginPermissionRequired.
            tmpclient.LoginPermissionRequired += tmpclient_LoginPermissionRequired;
            // Receiving starts only now, because the client sends its bind as soon as it is connected.
            tmpclient.TransactionManager.Start(socket);
        }

        private void tmpclient_LoginPermissionRequired(object sender, LoginInfoEventArgs e)
        {
            SmppServerClient sclient = sender as SmppServerClient;
            // Unsubscribed at once, so later login requests from the same client are not handled
            // by this manager again.
            sclient.LoginPermissionRequired -= tmpclient_LoginPermissionRequired;
            SmppServerUserExtension userExtension;

            // The lookup is by login name, while registeredUsers is keyed by ExtensionID, so the
            // two must match for a client to log in; an unknown name is refused in the else
            // branch.
            if (registeredUsers.TryGetValue(e.LoginName, out userExtension))
            {
                // Access needs an enabled config and an exact, case-sensitive password match. The
                // answer goes to the client before any bookkeeping is done.
                bool allowaccess = userExtension.Config.Enabled && userExtension.Config.Password == e.Password;
                sclient.LoginAllow(e.TransactionId, allowaccess);
                if (allowaccess)
                {
                    // The client's address is stored on the config and persisted through
                    // configStore.Modify.
                    userExtension.Config.LastIPAddress = sclient.ClientAddress;
                    configStore.Modify(userExtension.Config);

                    // Runs before InitializeServerClient so that any earlier session for the same
                    // login and password is dropped before the new client is attached.
                    HandleExistsClientSession(e);
                    if (userExtension.InitializeServerClient(sclient))
                    {
                        // connectedClients is keyed by login name here but cleared by Config.ID in
                        // userExtension_Disconnected, so the login name and the config ID are
                        // expected to be the same value.
                        connectedClients.TryAdd(e.LoginName, userExtension);
                        userExtension.Disconnected += userExtension_Disconnected;
                        ILogEx.LogWithCode(logger, LogCodesServer.InfoSmppClientConnected, e.LoginName);
                        extensionContainer.TryAddExtension(userExtension);
                    }
                }
            }
            else
            {
                sclient.LoginAllow(e.TransactionId, false);

            }
        }

        private void userExtension_Disconnected(object sender, EventArgs e)
        {
            SmppServerUserExtension userExtension = sender as SmppServerUserExtension;
            connectedClients.TryRemove(userExtension.Config.ID);
            // Users marked AllwaysHoldInContainer stay in the extension container while offline,
            // in line with AddExtensionToSystem, which adds them at load time.
            if (!userExtension.Config.AllwaysHoldInContainer)
            {
                extensionContainer.TryRemoveExtension(userExtension);
            }
        }

        /// <summary>
        /// Drop connection with all clients
        /// </summary>
        public void DropAllClients()
        {
            // locker is used only here, so it serializes DropAllClients calls but does not hold
            // off logins or disconnects that change connectedClients.
            lock (locker)
            {
                foreach (KeyValuePair<string, SmppServerUserExtension> userExtension in connectedClients)
                {
                    userExtension.Value.DropClient();
                }
            }
        }

        /// <summary>
        /// Inicializes the userstore.
        /// </summary>
        public void InicializeRegisteredUsers()
        {
            if (!isInited)
            {
                isInited = true;

                //attach event handler to configStore
 
                configStore.CollectionItemAdded += configStore_CollectionItemAdded;
                configStore.CollectionItemModified += configStore_CollectionItemModified;
                configStore.CollectionItemRemoved += configStore_CollectionItemRemoved;

                //Add all sms users to the user store.
                foreach (ConfigSmppServerExtension config in configStore.GetAll())
                {
                    // The store's event handlers are attached above, before this load runs, so
                    // configs added during loading also reach configStore_CollectionItemAdded.
                    AddExtensionToSystem(new SmppServerUserExtension(config));
                }
            }     
        }

        private void AddExtensionToSystem(SmppServerUserExtension smppuserExtension)
        {
            // Keyed by ExtensionID, the value matched against the login name in
            // tmpclient_LoginPermissionRequired.
            registeredUsers.TryAdd(smppuserExtension.ExtensionID, smppuserExtension);
            // Users marked to stay in the container are added at once, so they are present even
            // when no client is connected.
            if (smppuserExtension.Config.AllwaysHoldInContainer)
            {
                extensionContainer.TryAddExtension(smppuserExtension);
            }
        }


        private void HandleExistsClientSession(LoginInfoEventArgs e)
        {
            SmppServerUserExtension loginclient;

            // Example: if user "a" is connected and binds again with the same password, the old
            // client is dropped before the new one is attached.
            if (connectedClients.TryGetValue(e.LoginName, out loginclient) && loginclient.Config.Password == e.Password)
            {
                ILogEx.LogWithCode(logger, LogCodesServer.InfoOldClientDropped, e.LoginName);
                loginclient.DropClient();
            }
        }

        private void configStore_CollectionItemRemoved(object sender, ConfigSmppServerExtension e)
        {
            SmppServerUserExtension smppServerExtension;

            // A removed config unregisters the user and takes it out of the container; if a client
            // is connected, it is dropped as well.
            if (registeredUsers.TryGetValue(e.ID, out smppServerExtension))
            {
                registeredUsers.TryRemove(e.ID);
                extensionContainer.TryRemoveExtension(smppServerExtension);
            }

            if (connectedClients.TryGetValue(e.ID, out smppServerExtension))
            {
                smppServerExtension.DropClient();
            }
        }

        private void configStore_CollectionItemModified(object sender, ConfigurationChangedEventArgs<ConfigSmppServerExtension> e)
        {
            SmppServerUserExtension smppServerExtension;

            // Only known users are updated. The new config replaces the old one on the existing
            // extension, and a connected client is not dropped here.
            if (registeredUsers.TryGetValue(e.NewConfig.ID, out smppServerExtension))
            {
                smppServerExtension.Config = e.NewConfig;
                // Example: Enabled false removes the extension even when AllwaysHoldInContainer is
                // true; Enabled true with AllwaysHoldInContainer re-adds it; Enabled true without
                // it leaves the container unchanged.
                if (e.NewConfig.AllwaysHoldInContainer && e.NewConfig.Enabled)
                {
                    extensionContainer.TryAddExtension(smppServerExtension);
                }

                if (!e.NewConfig.Enabled)
                {
                    extensionContainer.TryRemoveExtension(smppServerExtension);    
                }
            }
        }

        private void configStore_CollectionItemAdded(object sender, ConfigSmppServerExtension e)
        {
            AddExtensionToSystem(new SmppServerUserExtension(e));
        }
    }
}
