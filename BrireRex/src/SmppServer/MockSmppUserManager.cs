/*
 * Authenticates incoming SMPP sockets against a fixed in-memory set of three accounts and tracks
 * which of those accounts currently have a bound session. Each socket is wrapped in a server
 * client whose login request is handled once. A matching name and password first drops any session
 * already held under that name, then attaches the client to the account object, records the
 * account as connected and subscribes to its disconnect. Each addition and each disconnect raises
 * ConnectedUsersChangd with a snapshot of the connected login names.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using GarmeNia.Util;
using PridaRa.Config;
using BrireRex.SmppServer.SmppServerExtension;
using BrireRex.SmsProtocols.Smpp;
using BrireRex.SmsProtocols.Smpp.Network;
using BrireRex.SmsProtocols.Smpp.Session.EventArgumemts;
using GarmeNia.ServiceLocator;
using log4net;
using GarmeNia;
using BrireRex.Log;

namespace BrireRex.SmppServer
{
    class MockSmppUserManager : ISmppServerUserManager
    {
        /// <summary>
        /// Accounts keyed by login ID; filled only by SetMockUSers and looked up on every login
        /// request.
        /// </summary>
        private Dictionary<string, SmppServerUserExtension> registeredUsers;

        /// <summary>
        /// Notify when Connected Esme (ESME TRx or ESME Rx) user changed.
        /// <remarks>Tipically used to notify gui</remarks>
        /// </summary>
        public event EventHandler<GenericEventArgs<List<string>>> ConnectedUsersChangd;
        /// <summary>
        /// Accounts with a live session, keyed by login name; an entry is added after a successful
        /// bind and removed when that account raises Disconnected.
        /// </summary>
        private ConcurrentDictionaryEx<string, SmppServerUserExtension> connectedClients;
        /// <summary>
        /// Only DropAllClients takes this lock; other reads and writes of connectedClients rely on
        /// the concurrent dictionary alone.
        /// </summary>
        private object locker;
        private ILog logger;

        public MockSmppUserManager()
        {
            logger = LogManager.GetLogger("SmppServerUserManager");
            connectedClients = new ConcurrentDictionaryEx<string, SmppServerUserExtension>();
            locker = new object();
            // Runs in the constructor so the accounts exist before the first socket is handed in.
            SetMockUSers();
        }

        /// <summary>
        /// Builds the fixed account list; Dictionary.Add would throw if two entries shared an ID.
        /// </summary>
        private void SetMockUSers()
        {
            registeredUsers = new Dictionary<string, SmppServerUserExtension>();
            ConfigSmppServerExtension conf = new ConfigSmppServerExtension() {ID = "smppuser", Password = "qwe123"};
            registeredUsers.Add(conf.ID, new SmppServerUserExtension(conf));
            conf = new ConfigSmppServerExtension() { ID = "smppTest", Password = "12345" };
            registeredUsers.Add(conf.ID, new SmppServerUserExtension(conf));
            conf = new ConfigSmppServerExtension() { ID = "TestSmpp", Password = "qwe123" };
            registeredUsers.Add(conf.ID, new SmppServerUserExtension(conf));
        }

        /// <summary>
        /// Try to authenticate as client.
        /// </summary>
        /// <param name="socket">The socket.</param>
        public void TryToAuthenticateAsClient(Socket socket)
        {
            SmppServerClient tmpclient = new SmppServerClient(socket);
            // The handler detaches itself when it runs, so each client gets exactly one login
            // decision.
            tmpclient.LoginPermissionRequired += tmpclient_LoginPermissionRequired;
            // Receiving starts only now, because the client sends its bind as soon as it is connected.
            tmpclient.TransactionManager.Start(socket);
        }

        /// <summary>
        /// Replies to the bind, and on a correct password replaces any older session and registers
        /// the account as connected.
        /// </summary>
        private void tmpclient_LoginPermissionRequired(object sender, LoginInfoEventArgs e)
        {
            SmppServerClient client = sender as SmppServerClient;
            // Unsubscribing first means a repeated bind on the same client is not processed by
            // this manager again.
            client.LoginPermissionRequired -= tmpclient_LoginPermissionRequired;
            SmppServerUserExtension tmp;
            if (registeredUsers.TryGetValue(e.LoginName, out tmp))
            {
                // The password check is an ordinal, case-sensitive string comparison; the reply is
                // sent before any session bookkeeping.
                client.LoginAllow(e.TransactionId, tmp.Config.Password == e.Password);
                if (tmp.Config.Password == e.Password)
                {
                    // The older session for this name is dropped before the new client is attached
                    // to the same account object.
                    HandleExistsClientSession(e);
                    // Returns false unless the client is in StateBoundTRx; the login was already
                    // allowed, but the account is then not recorded as connected.
                    if (tmp.InitializeServerClient(client))
                    {
                        connectedClients.TryAdd(e.LoginName, tmp);
                        tmp.Disconnected += userExtension_Disconnected;
                        ILogEx.LogWithCode(logger, LogCodesServer.InfoSmppClientConnected, e.LoginName);
                        OnConnectedUserChanged();
                    }
                }
            }
            else
            {
                // An unknown login name is refused with the same reply as a wrong password.
                client.LoginAllow(e.TransactionId, false);
            }
        }

        /// <summary>
        /// Drops the currently connected session for the login name, but only when the stored
        /// password equals the one just supplied.
        /// </summary>
        private void HandleExistsClientSession(LoginInfoEventArgs e)
        {
            SmppServerUserExtension existUser;
            if (connectedClients.TryGetValue(e.LoginName, out existUser))
            {
                if (existUser.Config.Password == e.Password)
                {
                    ILogEx.LogWithCode(logger, LogCodesServer.InfoOldClientDropped, e.LoginName);
                    existUser.DropClient();
                }
            }
        }

        /// <summary>
        /// The entry is removed by the account's configured ID, which is the same key used when it
        /// was added.
        /// </summary>
        private void userExtension_Disconnected(object sender, System.EventArgs e)
        {
            SmppServerUserExtension ext = sender as SmppServerUserExtension;
            connectedClients.TryRemove(ext.Config.ID);
            OnConnectedUserChanged();
        }

        /// <summary>
        /// Asks every connected account to drop its client; each disconnect then removes its own
        /// entry through userExtension_Disconnected.
        /// </summary>
        public void DropAllClients()
        {
            lock (locker)
            {
                foreach (var item in connectedClients)
                {
                    item.Value.DropClient();
                }
            }
        }

        public void InicializeRegisteredUsers()
        {
        }

        public List<string> GetRegisteredUsers()
        {
            List<string> result = new List<string>();
            foreach (var item in registeredUsers)
            {
                // Each entry reads as "ID - value", where the value part comes from the account
                // object's ToString.
                result.Add(string.Format("{0} - {1}", item.Key, item.Value));
            }
            return result;
        }

        private void OnConnectedUserChanged()
        {
            // Copying the delegate to a local keeps the null check and the call on the same
            // handler list.
            var tmp = ConnectedUsersChangd;
            if (tmp == null) return;
            // A fresh list is built per notification, so subscribers get a snapshot that later
            // connects or disconnects do not alter.
            var connectedclients = new List<string>();
            foreach (var item in connectedClients.Keys)
            {
                connectedclients.Add(item);
            }
            tmp(this, new GenericEventArgs<List<string>>(connectedclients));
        }

        /// <summary>
        /// Only accounts with a live session are found; a registered but offline name returns null.
        /// </summary>
        public SmppServerUserExtension GetUser(string username)
        {
            SmppServerUserExtension res;
            if (connectedClients.TryGetValue(username, out res))
            {
                return res;
            }
            return null;
        }
    }
}
