using System;
using System.Collections.Generic;
using System.Net.Sockets;
using log4net;
using VeltaBex.Message.SMS;
using GarmeNia;
using GarmeNia.Util;
using BrireRex.SmppServer.SmppServerExtension;
using BrireRex.SmsProtocols.Smpp.Network;
using BrireRex.Log;

namespace BrireRex.SmppServer {
	/// <summary>
	/// Mock implementation of the <strong>ISmppServerService</strong> interface.
	/// <seealso cref="ISmppServerService"/>
	/// </summary>
	public class MockSmppServerService: ISmppServerService {
		#region Events

		/// <summary>
		/// Indicate that that a user connected or disconnected. The list contains the names of the connected users.
		/// </summary>
		public event EventHandler<GenericEventArgs<List<string>>> ConnectedUsersChanged;

		#endregion
		#region Private Members

		/// <summary>
		/// We listen for SMPP clients on this object
		/// </summary>
		private SeverClientListener clientListener;

		/// <summary>
		/// The objeckt that handles the configured SMPP users
		/// </summary>
		private MockSmppUserManager smppUserManager;

		/// <summary>
		/// Indicated if the service was started or not
		/// </summary>
		private bool started;

		/// <summary>
		/// Responsible for logging the events in the class
		/// </summary>
		private ILog logger;
		#endregion

		#region Constructors

		/// <summary>
		/// Creates instance of MockSmppServerService.
		/// </summary>
		public MockSmppServerService() {
			// The user manager is created before subscribing so its connected-users event is
			// forwarded through this service.
			smppUserManager = new MockSmppUserManager();
			LogMessageSource.RegisterLogCodes();
			logger = LogManager.GetLogger("MockSmppServerService");
			smppUserManager.ConnectedUsersChangd += smppUserManager_ConnectedUsersChangd;
		}

		#endregion
		#region Event Handlers

		private void smppUserManager_ConnectedUsersChangd(object sender, GenericEventArgs<List<string>> e) {
			OnConnectedUsersChanged(e.Item);
		}

		#endregion

		#region Implemented Interface members

		/// <summary>
		/// Starts the server
		/// </summary>
		public void Start() {
			// Repeated Start calls are ignored while running, so only one listener exists.
			if (!started) {
				ILogEx.LogWithCode(logger, LogCodesServer.InfoSmppServerServiceStarting);
				started = true;

				clientListener = new SeverClientListener();
				clientListener.UnknownClientTryingToConnect += clientListener_UnknownClientTryingToConnect;
				// Listens on a fixed port rather than a configured one.
				clientListener.Start(9510);
			}
		}

		/// <summary>
		/// Stops the server
		/// </summary>
		public void Stop() {
			ILogEx.LogWithCode(logger, LogCodesServer.InfoSmppServerServiceStopping);
			// Stop can be called before Start; the listener is then null and only the flag is
			// cleared.
			if (clientListener != null) {
				clientListener.UnknownClientTryingToConnect -= clientListener_UnknownClientTryingToConnect;
				clientListener.Stop();
			}
			started = false;
		}

		private void clientListener_UnknownClientTryingToConnect(object sender, GenericEventArgs<Socket> e) {
			ILogEx.LogWithCode(logger, LogCodesServer.DebugUnknownClientConnect);
			smppUserManager.TryToAuthenticateAsClient(e.Item);
		}

		/// <summary>
		/// Retruns with the configured SMPP users list
		/// </summary>
		public List<string> GetRegisteredUsers() {
			return smppUserManager.GetRegisteredUsers();
		}

		private void OnConnectedUsersChanged(List<string> connectedusers) {
			// Copies the handler to a local so an unsubscribe between the null check and the call
			// cannot cause a null dereference.
			EventHandler<GenericEventArgs<List<string>>> connectedUsersHandler = ConnectedUsersChanged;
			if (connectedUsersHandler != null) {
				connectedUsersHandler(this, new GenericEventArgs<List<string>>(connectedusers));
			}
		}

		/// <summary>
		/// Sends the specified envelope if the SMPP client is connected
		/// </summary>
		public void SendSmsToClient(string username, Envelope env) {
			// Unknown user names are silently ignored; no error is reported to the caller.
			SmppServerUserExtension user = smppUserManager.GetUser(username);

			if (user != null) {
				user.DeliverMessage(new MessagePacket(env));
			}
		}
		/// <summary>
		/// Drops the active connection of the specified client
		/// </summary>
		public void DropClient(string username) {
			SmppServerUserExtension user = smppUserManager.GetUser(username);

			if (user != null) {
				user.DropClient();
			}
		}
		#endregion


	}
}
