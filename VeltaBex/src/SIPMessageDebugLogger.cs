using System;

using log4net;

using Ozeki.Network;
using Ozeki.VoIP.SIP;

using VeltaBex.Log;

using GarmeNia;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;
using GarmeNia.Util.Log;

namespace VeltaBex {
	/// <summary>
	/// This class logs the sip messages of the PBX if the user enabled it at the log settings (SIPLogEnabled = true)
	/// </summary>
	public class SIPMessageDebugLogger : ISIPMessageManipulator {
		/// <summary>
		/// Static and shared by every instance; the last constructed instance and each settings
		/// change overwrite it, so the static log methods read one global switch.
		/// </summary>
		private static bool siplogEnabled;
		private static ILog _logger = LogManager.GetLogger("ZenvoNo.SIPMessageDebugLogger");

		private ILogConfigStore _logConfig;

		public SIPMessageDebugLogger() {
			_logConfig = GarmeNia.ServiceLocator.ServiceLocator.GetService<ILogConfigStore>();

			_logConfig.SettingsChanged += LogConfig_SettingsChanged;

			// Sends SIP messages only when the level is DEBUG and the SIP log is on; either alone
			// keeps them silent.
			siplogEnabled = _logConfig.Settings.LogLevel == LogLevel.Debug && _logConfig.Settings.SIPLogEnabled;
		}

		private void LogConfig_SettingsChanged(object sender, ConfigurationChangedEventArgs<LogConfig> e) {
			// Same rule as the constructor, so the flag follows later changes to the log settings.
			siplogEnabled = e.NewConfig.LogLevel == LogLevel.Debug && e.NewConfig.SIPLogEnabled;
		}

		public string ModifyIncomingMessage(MessageModifierInfo incomingMessageInfo) {
			// Null from these members means the logger leaves messages and headers unchanged; it
			// only observes.
			return null;
		}

		public string ModifyOutgoingMessage(MessageModifierInfo outgoingMessageInfo) {
			return null;
		}

		public System.Collections.Generic.IEnumerable<PreparedExtensionHeader> PrepareAdditionalHeaders(MessageModifierInfo outgoingMessageInfo) {
			return null;
		}

		/// <summary>
		/// Loggs the sip message that has been sent to the remote party
		/// </summary>
		/// <param name="logger">If null, it uses the internally defined logger</param>
		public static void LogSentMessage(ILog logger, string sipMessage, Endpoint remoteEndpoint) {
			// The flag is checked before the message, so a null message passes harmlessly while
			// logging is off but throws once it is on.
			if (!siplogEnabled) {
				return;
			}

			if (sipMessage.Trim() == "") {
				return;
			}

			// A null logger falls back to the class logger.
			logger = logger ?? _logger;

			if (remoteEndpoint == null) {
				logger.LogWithCode(PBXLogCodes.DebugOutSIPMsgSent, sipMessage);
			} else {
				string endpoint = string.Format("{0}:{1}", remoteEndpoint.Address, remoteEndpoint.Port);
				logger.LogWithCode(PBXLogCodes.DebugOutSIPMsgSentTo, endpoint, remoteEndpoint.Transport, sipMessage);
			}
		}

		/// <summary>
		/// Loggs the sip message that has been received from the remote party
		/// </summary>
		/// <param name="logger">If null, it uses the internally defined logger</param>
		public static void LogReceivedMessage(ILog logger, string sipMessage, Endpoint remoteEndpoint) {
			if (!siplogEnabled) {
				return;
			}

			if (sipMessage.Trim() == "") {
				return;
			}

			logger = logger ?? _logger;

			if (remoteEndpoint == null) {
				logger.LogWithCode(PBXLogCodes.DebugInSIPMsgReceived, sipMessage);
			} else {
				string endpoint = string.Format("{0}:{1}", remoteEndpoint.Address, remoteEndpoint.Port);
				logger.LogWithCode(PBXLogCodes.DebugInSIPMsgReceivedFrom, endpoint, remoteEndpoint.Transport, sipMessage);
			}
		}
	}
}
