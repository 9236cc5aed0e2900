/*
 * Specializes a SIP PBX base with its own registration, authentication, instant-message,
 * call-request and SIP-logging handling. The constructor builds the listen-port list from the
 * configuration and pulls collaborators from a service locator. OnStart fetches the bindings
 * container, binds those ports and starts background services, so handlers that count bindings
 * depend on the PBX having started. Most incoming handlers first pass the extension through
 * ConvertExtension, then consult config stores, update the extension container, raise
 * notifications and forward the event to every registered IPBXEventListener through NotifyEvent,
 * which swallows listener exceptions.
 */
using Ozeki.VoIP;
using Ozeki.VoIP.SIP;
using Ozeki.VoIP.PBX;
using log4net;
using Ozeki.Common.Exceptions;
using Ozeki.Network;
using Ozeki.VoIP.PBX.Configuration;
using Ozeki.VoIP.PBX.Extensions;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.PBX.Session;
using Ozeki.VoIP.SIP.Authentication;
using ZenvoNo.CountryCode;
using ZenvoNo.Log;
using VeltaBex.Log;
using ZenvoNo.Security;
using ZenvoNo.SecurityToken;
using ZenvoNo.Subscription;
using ZenvoNo.Util;
using VeltaBex;
using VeltaBex.Config.PBX;
using VeltaBex.Config.SIP;
using VeltaBex.GUI.Telephones;
using VeltaBex.GUI.User;
using VeltaBex.MessageQueue;
using VeltaBex.NotificationManager;
using VeltaBex.Telephones;
using GarmeNia;
using GarmeNia.License;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;
using GarmeNia.Util.PacketLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using VeltaBex.Config.Telephones;

namespace ZenvoNo
{
	internal class CaldeLio : PBXBase
	{
		private ILog logger;

		public IList<TransportInfo> ListenedPorts
		{
			get
			{
				return this.listenedPorts.AsReadOnly();
			}
		}

		/// <summary>
		/// Only builds the TransportInfo list here; the ports are bound later, when
		/// SetListenedPorts() runs during OnStart. Two separate fields are assigned the same
		/// ISIPExtensionConfigStore service.
		/// </summary>
		public CaldeLio(PBXConfig pbxConfig)
			: base(pbxConfig.MinRTPPort, pbxConfig.MaxRTPPort)
		{
			// The logger name is fixed and does not follow this class's name.
			this.logger = LogManager.GetLogger("ZenvoNo.PBXBase");
			this.SetListenedPorts(pbxConfig);
			this.converters = ServiceLocator.GetServices<ISIPExtensionConverter>();
			this.pbxEventListeners = ServiceLocator.GetServices<IPBXEventListener>();
			this.callManager = ServiceLocator.GetService<ICallManager>();
			this.extensionContainer = ServiceLocator.GetService<IExtensionContainer>();
			this.reservationContainer = ServiceLocator.GetService<IReservationContainer>();
			this.pbxConfigStore = ServiceLocator.GetService<IPBXConfigStore>();
			this.authManager = ServiceLocator.GetService<ISIPRegAuthManager>();
			this.extensionConfigStore = ServiceLocator.GetService<ISIPExtensionConfigStore>();
			this.msgManager = ServiceLocator.GetService<IMessageQueueManager>();
			this.userConfigStore = ServiceLocator.GetService<IUserConfigStore>();
			this.sipExtensionConfigStore = ServiceLocator.GetService<ISIPExtensionConfigStore>();
			this.notificationManager = ServiceLocator.GetService<INotificationManager>();
			this.securityService = ServiceLocator.GetService<ISIPSecurityService>();
			this.telephoneService = ServiceLocator.GetService<ITelephoneService>();
			this.licenseManager = ServiceLocator.GetService<ILicenseManager>();
			this.sipBackupService = new SIPBackupService();
			this.securityTokenExpirationChecker = new SecurityTokenExpirationChecker();
			ILogEx.LogWithCode(this.logger, PBXLogCodes.InfoPbxInitialized, pbxConfig.MinRTPPort, pbxConfig.MaxRTPPort);
		}

		/// <summary>
		/// Exposes the base class's service lookup so other code can reach PBX services without
		/// deriving from PBXBase.
		/// </summary>
		public T GetPBXService<T>() where T : class
		{
			return this.GetService<T>();
		}

		/// <summary>
		/// The step order matters: bindingsContainer is assigned here, and GetBindings dereferences
		/// it, so registration handlers need OnStart to have run first.
		/// </summary>
		protected override void OnStart()
		{
			ILogEx.LogWithCode(this.logger, PBXLogCodes.InfoServiceStarting, "PBX");
			this.GetService<INotifierService>().RegisterNotifier(new MessageSummaryNotifier());
			// The per-minute message limit comes from the license. When that limit is -1, the
			// debug line below logs 1000 instead of the raw value.
			this.msgManager.SetMessagesPerMinute(this.licenseManager.Legitimacy.MaxSMSPerMinute);
			this.logger.Debug((object)("Setting message capacity to " + (this.licenseManager.Legitimacy.MaxSMSPerMinute == -1 ? "1000" : this.licenseManager.Legitimacy.MaxSMSPerMinute.ToString())));
			this.bindingsContainer = this.GetService<IBindingsContainer>();
			this.extensionContainer = ServiceLocator.GetService<IExtensionContainer>();
			IConfigurator configurator = this.GetService<IConfigurator>();
			configurator.Server_UserAgentName = "Ozeki Phone System XE v" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(3);
			// Binds each port that the constructor or Reinitialize put into listenedPorts.
			this.SetListenedPorts();
			this.SetSIPMessageManipulator(new SIPMessageDebugLogger());
			this.sipBackupService.SetBackupService(this.GetService<Ozeki.VoIP.PBX.Services.ISIPBackupService>());
			this.sipBackupService.Start();
			ILogEx.LogWithCode(this.logger, PBXLogCodes.InfoServiceStarted, "PBX");
			this.securityTokenExpirationChecker.Start();
			CountryCodeParser.Instance.Init();
			// The SDK logger is opened before the console and file loggers are attached to it.
			Ozeki.Common.Logger.Logger.Open();
			var voipSDKLogger = new VoIPSDKLogger();
			Ozeki.Common.Logger.Logger.Attach(voipSDKLogger, voipSDKLogger.Config);
			var voipSDKFileLogger = new VoIPSDKFileLogger();
			Ozeki.Common.Logger.Logger.Attach(voipSDKFileLogger, voipSDKFileLogger.Config);
			IPacketLogger packetLogger = ServiceLocator.GetService<IPacketLogger>();
			packetLogger.RegisterPacketFilterClass(new SipRtpFilter());
		}

		/// <summary>
		/// Stops the two background services started in OnStart. Active calls are dropped only by
		/// StopGracefully, not here.
		/// </summary>
		protected override void OnStop()
		{
			this.sipBackupService.Stop();
			this.securityTokenExpirationChecker.Stop();
			ILogEx.LogWithCode(this.logger, PBXLogCodes.InfoServiceStopped, "PBX");
		}

		/// <summary>
		/// Re-addresses the message to the recipient ID taken from the message, keeping the sender
		/// and content. It is queued for the message manager to deliver, and a default result is
		/// returned without waiting for delivery.
		/// </summary>
		protected override Ozeki.VoIP.SIP.SIPInstantMessageResult OnMessageReceived(Ozeki.VoIP.Message message)
		{
			string recipientID = message.GetRecipientID();
			Ozeki.VoIP.Message recipientMessage = message.CloneAndModify(message.Sender, recipientID, message.Content);
			this.msgManager.EnqueueMessage(recipientMessage, null);
			return new Ozeki.VoIP.SIP.SIPInstantMessageResult();
		}

		/// <summary>
		/// The binding count is read before conversion, from the extension as received.
		/// Unconfigured IDs are rejected with NotFound unless the converted extension is an outside
		/// line. Any exception is logged and answered with InternalServerError.
		/// </summary>
		protected override RegisterResult OnRegisterReceived(ISIPExtension extension, SIPAddress from, int expires)
		{
			try
			{
				string key = extension.ExtensionID;
				int bindings = this.GetBindings(extension);
				extension = this.ConvertExtension(extension);
				ILogEx.LogWithCode(this.logger, PBXLogCodes.InfoRegisterRequestReceived, key, extension.InstanceInfo.Transport.RemoteEndPoint, extension.InstanceInfo.Contact);
				if (!(extension is ISIPOutsideLine) && !this.authManager.IsExtensionConfigured(extension.ExtensionID))
				{
					ILogEx.LogWithCode(this.logger, PBXLogCodes.InfoExtensionNotFound, key, extension.InstanceInfo.Contact);
					return new RegisterResult(RegisterStatus.NotFound);
				}
				// A failed add means the ID is already present, so the old entry is removed and
				// the new instance stored, refreshing its transport and contact. Only a first-time
				// add raises the connected notification.
				if (!this.extensionContainer.TryAddExtension(extension))
				{
					IExtensionBase registeredExtension = this.extensionContainer.GetExtension(extension.ExtensionID);
					this.extensionContainer.TryRemoveExtension(registeredExtension);
					this.extensionContainer.TryAddExtension(extension);
				}
				else
				{
					this.NotifyStateChanging(extension, true);
				}
				// An extension that is not yet registered adds one to the logged binding count.
				// For example, 2 existing bindings are logged as 3 for a fresh registration.
				if (!extension.InstanceInfo.RegInfo.IsRegistered)
				{
					++bindings;
				}
				ILogEx.LogWithCode(ExtensionLogger.Log(extension), PBXLogCodes.InfoRegistrationAccepted, key, extension.InstanceInfo.Contact, extension.InstanceInfo.RegInfo.Expires, extension.InstanceInfo.Transport.Protocol, bindings);
				Action<IPBXEventListener> action = listener => listener.OnRegisterReceived(extension, from, expires);
				this.NotifyEvent(action);
				return new RegisterResult(RegisterStatus.OK);
			}
			catch (Exception ex)
			{
				this.logger.Error(ex.Message, ex);
			}
			return new RegisterResult(RegisterStatus.InternalServerError);
		}

		/// <summary>
		/// The extension is logged, removed from the container and reported as disconnected before
		/// the base handler runs. Listeners are notified after the try block, so they hear about
		/// the timeout even when an earlier step threw.
		/// </summary>
		protected override void OnRegisterTimedOut(ISIPExtension extension)
		{
			try
			{
				extension = this.ConvertExtension(extension);
				string extensionID = extension.ExtensionID;
				int bindings = this.GetBindings(extension);
				ILogEx.LogWithCode(ExtensionLogger.Log(extension), PBXLogCodes.InfoRegistrationTimedOut, extensionID, extension.InstanceInfo.Contact, bindings);
				this.extensionContainer.TryRemoveSIPExtension(extension);
				this.NotifyStateChanging(extension, false);
				base.OnRegisterTimedOut(extension);
			}
			catch (Exception ex)
			{
				this.logger.Error(ex.Message, ex);
			}
			Action<IPBXEventListener> action = listener => listener.OnRegisterTimedOut(extension);
			this.NotifyEvent(action);
		}

		/// <summary>
		/// Outside lines and ordinary extensions go to different notification calls. Which one is
		/// chosen depends on the converted type.
		/// </summary>
		private void NotifyStateChanging(ISIPExtension extension, bool connected)
		{
			if (extension is IOutsideLine)
			{
				this.notificationManager.OutsideLineStateChanged(connected, extension.ExtensionID);
			}
			else
			{
				this.notificationManager.ExtensionStateChanged(connected, extension.ExtensionID);
			}
		}

		/// <summary>
		/// Listeners are notified before the extension is removed from the container. It is
		/// reported disconnected through both ExtensionStateChanged and NotifyStateChanging, and an
		/// outside line therefore triggers both the extension and the outside-line notification.
		/// </summary>
		protected override void OnUnregisterReceived(ISIPExtension extension)
		{
			try
			{
				extension = this.ConvertExtension(extension);
				Action<IPBXEventListener> action = listener => listener.OnUnregisterReceived(extension);
				this.NotifyEvent(action);
				string extensionID = extension.ExtensionID;
				int bindings = this.GetBindings(extension);
				ILogEx.LogWithCode(ExtensionLogger.Log(extension), PBXLogCodes.InfoUnregisterAccepted, extensionID, extension.InstanceInfo.Transport.LocalEndPoint, extension.InstanceInfo.Contact, extension.InstanceInfo.Transport.Protocol, bindings);
				this.extensionContainer.TryRemoveSIPExtension(extension);
				this.notificationManager.ExtensionStateChanged(false, extension.ExtensionID);
				this.NotifyStateChanging(extension, false);
				base.OnUnregisterReceived(extension);
			}
			catch (Exception ex)
			{
				this.logger.Error(ex.Message, ex);
			}
		}

		/// <summary>
		/// Outside lines decide for themselves whether to challenge. Every other extension falls
		/// back to the base rule.
		/// </summary>
		protected override bool OnAuthenticationRequired(ISIPExtension extension, RequestAuthenticationInfo requestAuthInfo)
		{
			extension = this.ConvertExtension(extension);
			ISIPOutsideLine isipOutsideLine = extension as ISIPOutsideLine;
			if (isipOutsideLine != null)
				return isipOutsideLine.AuthenticationRequired;
			return base.OnAuthenticationRequired(extension, requestAuthInfo);
		}

		/// <summary>
		/// Checks run in this order: IP blacklist, outside-line password, owning user disabled,
		/// account lookup, extension disabled, password. A blacklist rejection returns without
		/// recording a failure. The other rejections call AuthenticationFailed, a success clears
		/// the failure record, and an exception records a failure and rejects.
		/// </summary>
		protected override AuthenticationResult OnAuthenticationRequest(ISIPExtension extension, RequestAuthenticationInfo requestAuthInfo)
		{
			try
			{
				extension = this.ConvertExtension(extension);
				if (this.securityService.IsBlocked(extension))
				{
					return new AuthenticationResult(false, "IP address is on blacklist.");
				}
				string key = extension.ExtensionID;
				ISIPOutsideLine isipOutsideLine = extension as ISIPOutsideLine;
				if (isipOutsideLine != null)
				{
					return isipOutsideLine.CheckPassword(requestAuthInfo);
				}
				// A user check runs only when the extension has a stored config. An extension with
				// no stored config, or one whose user is missing, skips straight to the account
				// lookup.
				var sipExtensionInfo = this.sipExtensionConfigStore.Get(key);
				if (sipExtensionInfo != null)
				{
					var userConfig = this.userConfigStore.Get(sipExtensionInfo.UserID);
					if (userConfig != null && !userConfig.Enabled)
					{
						string text = string.Format("{0} cannot register because user {1} is disabled.", key, userConfig.Username);
						ExtensionLogger.Log(extension).Warn(text);
						this.securityService.AuthenticationFailed(extension);
						return new AuthenticationResult(false, text);
					}
				}
				ISIPExtensionInfo extensionAuthInfo = this.authManager.GetSIPExtensionInfo(extension.ExtensionID);
				// Learning mode applies only to REGISTER requests. For other methods an unknown
				// account stays null and is rejected below.
				if (requestAuthInfo.RequestMethod.ToLower() == "register")
				{
					extensionAuthInfo = this.HandleLearningMode(extension, extensionAuthInfo);
				}
				if (extensionAuthInfo == null)
				{
					ILogEx.LogWithCode(ExtensionLogger.Log(extension), PBXLogCodes.ERROR_UNCONFIGURED_SIP_ACCOUNT, key);
					this.securityService.AuthenticationFailed(extension);
					return new AuthenticationResult(false);
				}
				if (!extensionAuthInfo.Enabled)
				{
					ILogEx.LogWithCode(ExtensionLogger.Log(extension), PBXLogCodes.DEBUG_EXTENSION_DISABLED, key);
					this.securityService.AuthenticationFailed(extension);
					return new AuthenticationResult(false, "Extension is disabled");
				}
				AuthenticationResult authenticationResult = extension.CheckPassword(extensionAuthInfo.AuthorizationName, extensionAuthInfo.Password, requestAuthInfo);
				// An account with an empty password is accepted whatever CheckPassword returned.
				// This includes accounts created in learning mode, which get an empty password.
				if (string.IsNullOrEmpty(extensionAuthInfo.Password) || authenticationResult.AuthenticationAccepted)
				{
					// Only successful REGISTER requests are reported to the auth manager. Other
					// authenticated requests just clear the failure record.
					if (requestAuthInfo.RequestMethod.ToUpper() == "REGISTER")
					{
						this.authManager.RegAuthenticationAccepted(extension, extensionAuthInfo);
					}
					this.securityService.ClearAuthenticationFailed(extension);
					return new AuthenticationResult(true);
				}
				ILogEx.LogWithCode(ExtensionLogger.Log(extension), PBXLogCodes.ERROR_SIP_BAD_PASSWORD, key);
				this.securityService.AuthenticationFailed(extension);
				return new AuthenticationResult(false, authenticationResult.ReasonPhrase);
			}
			catch (Exception ex)
			{
				this.logger.Error(ex.Message, ex);
			}
			this.securityService.AuthenticationFailed(extension);
			return new AuthenticationResult(false);
		}

		/// <summary>
		/// Listeners see the call before its owner is swapped. After that, if the call supports
		/// ISIPCallOwnerSetter, its SIP owner is replaced with the converted extension so the base
		/// handler sees the converted type.
		/// </summary>
		protected override void OnCallRequestReceived(ISessionCall call)
		{
			NotifyEvent(
				(Action<IPBXEventListener>)(
					listener => listener.OnCallRequestReceived(call)
					)
				);
			if (call.Owner is Ozeki.VoIP.PBX.Extensions.ISIPExtension)
			{
				var sipExtension = ConvertExtension((call.Owner as Ozeki.VoIP.PBX.Extensions.ISIPExtension));
				var setter = call as Ozeki.VoIP.PBX.Extensions.SIP.ISIPCallOwnerSetter;
				if (setter != null)
					setter.SetOwner(sipExtension);
			}
			base.OnCallRequestReceived(call);
		}

		/// <summary>
		/// IDs found in the SIP extension config store are returned unchanged. Otherwise the first
		/// converter that returns non-null wins, and if none does the original extension is
		/// returned.
		/// </summary>
		private ISIPExtension ConvertExtension(ISIPExtension extension)
		{
			if (this.sipExtensionConfigStore.Get(extension.ExtensionID) != null)
			{
				return extension;
			}
			foreach (ISIPExtensionConverter sipExtensionConverter in this.converters)
			{
				ISIPExtension sipExtension = sipExtensionConverter.ConvertSIPExtension(extension);
				if (sipExtension != null)
				{
					return sipExtension;
				}
			}
			return extension;
		}

		/// <summary>
		/// Returns an existing account untouched. With learning mode off, or when the ID is
		/// reserved, it returns null, and the caller rejects the request.
		/// </summary>
		private ISIPExtensionInfo HandleLearningMode(ISIPExtension extension, ISIPExtensionInfo extCfg)
		{
			if (extCfg != null)
			{
				return extCfg;
			}
			var pbxConfig = this.pbxConfigStore.Settings;
			if (pbxConfig.LearningMode)
			{
				if (!this.reservationContainer.Contains(extension.ExtensionID))
				{
					// The new account uses the extension's ID and auth name, an empty password,
					// and the caller's endpoint and user agent. It is saved to the config store
					// before the phone record is touched.
					SIPExtensionInfo sipExtensionInfo = new SIPExtensionInfo(extension.ExtensionID, extension.AuthName, string.Empty);
					sipExtensionInfo.LastIPAddress = extension.InstanceInfo.Transport.RemoteEndPoint.ToString();
					sipExtensionInfo.UserAgentName = extension.InstanceInfo.UserAgent;
					this.extensionConfigStore.Add(sipExtensionInfo);
					ILogEx.LogWithCode(this.logger, PBXLogCodes.DebugExCreatedInLearningMode, sipExtensionInfo.ID);
					string ipAddress = extension.InstanceInfo.Transport.RemoteEndPoint.Address.ToString();
					int port = extension.InstanceInfo.Transport.RemoteEndPoint.Port;
					// Phone bookkeeping is best-effort: any exception is swallowed, and the new
					// account is still returned.
					try
					{
						// The code first looks for a phone already linked to this SIP account.
						// Failing that, it looks for a phone keyed by the location built from IP,
						// MAC and port, and if neither exists it adds a new phone record.
						PhoneConfig phoneConfig = this.telephoneService.GetFromSipAccount(sipExtensionInfo.ID);
						string macAddress = this.telephoneService.ResolveMacAddress(ipAddress);
						if (phoneConfig == null)
						{
							var phoneInfo = new PhoneLocationInfo(ipAddress, macAddress, port);
							phoneConfig = this.telephoneService.Get(phoneInfo.ID);
						}
						if (phoneConfig == null)
						{
							this.telephoneService.Add(new PhoneConfig(ipAddress, macAddress, port, sipExtensionInfo.UserAgentName, this.telephoneService.ResolvePhoneModel(sipExtensionInfo.UserAgentName, macAddress))
							{
								LastSeen = DateTime.Now,
								SipAccount = sipExtensionInfo.ID
							});
						}
						else
						{
							// The location is rebuilt only when the IP or port changed. The user
							// agent and SIP account link are overwritten every time.
							if (phoneConfig.Location.IPAddress != ipAddress || phoneConfig.Location.Port != port)
							{
								phoneConfig.Location = new PhoneLocationInfo(extension.InstanceInfo.Transport.RemoteEndPoint.Address.ToString(), macAddress, extension.InstanceInfo.Transport.RemoteEndPoint.Port);
							}
							phoneConfig.UserAgent = sipExtensionInfo.UserAgentName;
							phoneConfig.SipAccount = sipExtensionInfo.ID;
							// The model is resolved only when missing or brandless, and a null
							// result keeps the old model.
							if (phoneConfig.Model == null || phoneConfig.Model.Brand == null)
							{
								var model = this.telephoneService.ResolvePhoneModel(sipExtensionInfo.UserAgentName, macAddress);
								if (model != null)
								{
									phoneConfig.Model = model;
								}
							}
							if (phoneConfig.ConfigUrl == null)
							{
								phoneConfig.ConfigUrl = string.Format("http://{0}:{1}", phoneConfig.Location.IPAddress, (phoneConfig.Model != null) ? phoneConfig.Model.DefaultConfigPort : 80);
							}
							this.telephoneService.Modify(phoneConfig);
						}
					}
					catch
					{
					}
					return sipExtensionInfo;
				}
			}
			else
			{
				ILogEx.LogWithCode(this.logger, PBXLogCodes.DebugExtNotFoundAndLearningModeDisabled, extension.ExtensionID);
			}
			return null;
		}

		protected override void OnSIPMessageReceived(SIPMessageInfo sipMessage, string userName, Endpoint remoteEndpoint)
		{
			this.LogExtensionSIPMessage(sipMessage, userName, remoteEndpoint, true);
		}

		protected override void OnSIPMessageSent(SIPMessageInfo sipMessage, string userName, Endpoint remoteEndpoint)
		{
			this.LogExtensionSIPMessage(sipMessage, userName, remoteEndpoint, false);
		}

		/// <summary>
		/// Counts bindings by the instance identity, so it needs the bindingsContainer set in
		/// OnStart.
		/// </summary>
		private int GetBindings(ISIPExtension extension)
		{
			return this.bindingsContainer.GetBindingsCount(extension.InstanceInfo.Identity);
		}

		/// <summary>
		/// Messages with no user name go straight to the system log, and listeners are not told.
		/// Named messages reach listeners first, then the extension's own log. They fall back to
		/// the system log when the user name has no stored config or no log exists.
		/// </summary>
		private void LogExtensionSIPMessage(SIPMessageInfo sipMessage, string userName, Endpoint remoteEndpoint, bool received)
		{
			if (userName == null)
			{
				this.LogToSystemLog(received, sipMessage.ToString(), remoteEndpoint);
				return;
			}
			Action<IPBXEventListener> action = listener => listener.OnLogSIPMessage(sipMessage, userName, remoteEndpoint, received);
			this.NotifyEvent(action);
			SIPExtensionInfo sipExtensionInfo = this.extensionConfigStore.Get(userName);
			if (sipExtensionInfo == null)
			{
				this.LogToSystemLog(received, sipMessage.ToString(), remoteEndpoint);
				return;
			}
			ILog log = ExtensionLogger.GetLog(userName);
			if (log == null)
			{
				this.LogToSystemLog(received, sipMessage.ToString(), remoteEndpoint);
				return;
			}
			if (received)
			{
				SIPMessageDebugLogger.LogReceivedMessage(log, sipMessage.ToString(), remoteEndpoint);
				return;
			}
			SIPMessageDebugLogger.LogSentMessage(log, sipMessage.ToString(), remoteEndpoint);
		}

		/// <summary>
		/// Passing null as the log directs SIPMessageDebugLogger to its default target.
		/// </summary>
		private void LogToSystemLog(bool received, string sipMessage, Endpoint remoteEndpoint)
		{
			if (received)
			{
				SIPMessageDebugLogger.LogReceivedMessage(null, sipMessage, remoteEndpoint);
				return;
			}
			SIPMessageDebugLogger.LogSentMessage(null, sipMessage, remoteEndpoint);
		}

		/// <summary>
		/// For each port, the code polls the host's own IPv4 addresses once per second for up to 10
		/// attempts, about 10 seconds, waiting for the configured address to appear. The wait is
		/// logged once per port. A port is bound only if its address is found. Failures are logged
		/// per port and the loop moves on, so one bad address does not stop the others.
		/// </summary>
		public void SetListenedPorts()
		{
			try
			{
				foreach (TransportInfo listenedPort in this.listenedPorts)
				{
					try
					{
						ILogEx.LogWithCode(this.logger, PBXLogCodes.InfoSetListenedAddress, listenedPort.ListenedAddress, listenedPort.Port, listenedPort.TransportType);
						bool addressFound = false;
						bool waitLogged = false;
						int attempts = 0;
						while (attempts != 10)
						{
							IPHostEntry hostEntry = Dns.GetHostEntry(Dns.GetHostName());
							foreach (IPAddress ipaddress in hostEntry.AddressList.Where<IPAddress>(addr => addr.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork))
							{
								if (ipaddress.ToString() == listenedPort.ListenedAddress)
								{
									addressFound = true;
									break;
								}
							}
							if (addressFound)
							{
								break;
							}
							if (!waitLogged)
							{
								waitLogged = true;
								ILogEx.LogWithCode(this.logger, PBXLogCodes.DebugWaitForListenAddress, listenedPort.ListenedAddress);
							}
							Thread.Sleep(1000);
							attempts++;
						}
						if (!addressFound)
						{
							ILogEx.LogWithCode(this.logger, PBXLogCodes.ERROR_INVALID_ADDRESS, "address unreachable");
						}
						else
						{
							base.SetListenPort(listenedPort.ListenedAddress, listenedPort.Port, listenedPort.TransportType);
						}
					}
					catch (Exception ex)
					{
						VoIPException voipException = ex as VoIPException;
						ILogEx.LogWithCode(this.logger, PBXLogCodes.ERROR_INVALID_ADDRESS, ((voipException != null) ? voipException.Message : ex.Message));
					}
				}
				// After the loop, listenedPorts is replaced with a new list holding the same
				// entries.
				this.listenedPorts = new List<TransportInfo>(this.listenedPorts);
			}
			catch (Exception ex)
			{
				this.logger.Error(ex.Message, ex);
			}
		}

		/// <summary>
		/// Closes every active session before stopping the base PBX. Errors are logged, not thrown.
		/// </summary>
		public void StopGracefully()
		{
			try
			{
				ILogEx.LogWithCode(this.logger, PBXLogCodes.InfoServiceStopping, "PBX");
				this.DropActiveCalls();
				base.Stop();
			}
			catch (Exception ex)
			{
				this.logger.Error(ex.Message, ex);
			}
		}

		private void DropActiveCalls()
		{
			try
			{
				// The session count is logged before closing, and each session is closed in turn.
				// An exception from one close ends the loop and is logged.
				ILogEx.LogWithCode(this.logger, PBXLogCodes.InfoDroppingCalls, this.callManager.ActiveSessions.Count<ISession>());
				foreach (ISession session in this.callManager.ActiveSessions)
				{
					session.Close();
				}
			}
			catch (Exception ex)
			{
				this.logger.Error(ex.Message, ex);
			}
		}

		/// <summary>
		/// Rebuilds the port list from the new config, then resets the base RTP range. The new
		/// ports are bound only when SetListenedPorts() runs again.
		/// </summary>
		internal void Reinitialize(PBXConfig pbxConfig)
		{
			this.SetListenedPorts(pbxConfig);
			base.Reinitialize(pbxConfig.MinRTPPort, pbxConfig.MaxRTPPort);
		}

		/// <summary>
		/// Only enabled entries are kept. Disabled entries are skipped entirely, so they are never
		/// bound or listed.
		/// </summary>
		private void SetListenedPorts(PBXConfig pbxConfig)
		{
			this.listenedPorts = new List<TransportInfo>();
			foreach (TransportInfoConfig transportInfoConfig in pbxConfig.ListenedPorts)
			{
				if (transportInfoConfig.Enabled)
				{
					this.listenedPorts.Add(new TransportInfo(transportInfoConfig.LocalAddress, transportInfoConfig.TransportType, transportInfoConfig.Port));
				}
			}
		}

		/// <summary>
		/// A listener that throws is skipped silently, so it cannot stop the remaining listeners or
		/// the calling handler. A null listener collection does nothing.
		/// </summary>
		private void NotifyEvent(Action<IPBXEventListener> action)
		{
			if (pbxEventListeners != null)
			{
				foreach (var listener in pbxEventListeners)
				{
					try
					{
						action(listener);
					}
					catch (Exception)
					{
					}
				}
			}
		}

		private ICallManager callManager;
		private IExtensionContainer extensionContainer;
		private ISIPExtensionConfigStore extensionConfigStore;
		private IPBXConfigStore pbxConfigStore;
		private IReservationContainer reservationContainer;
		private ISIPRegAuthManager authManager;
		private IMessageQueueManager msgManager;
		/// <summary>
		/// Assigned only in OnStart, not in the constructor.
		/// </summary>
		private IBindingsContainer bindingsContainer;
		private IUserConfigStore userConfigStore;
		private ISIPExtensionConfigStore sipExtensionConfigStore;
		private ITelephoneService telephoneService;
		private SIPBackupService sipBackupService;
		private SecurityTokenExpirationChecker securityTokenExpirationChecker;
		private INotificationManager notificationManager;
		private ISIPSecurityService securityService;
		private ILicenseManager licenseManager;
		/// <summary>
		/// Listeners that receive every forwarded PBX event, in the order the locator returned
		/// them.
		/// </summary>
		private IEnumerable<IPBXEventListener> pbxEventListeners;
		/// <summary>
		/// Built from enabled config entries and exposed read-only through ListenedPorts.
		/// </summary>
		private List<TransportInfo> listenedPorts;
		/// <summary>
		/// Tried in order by ConvertExtension for extensions missing from the config store.
		/// </summary>
		private IEnumerable<ISIPExtensionConverter> converters;
	}
}
