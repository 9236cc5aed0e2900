/*
 * Adds a GetLogger extension method that takes an extension's log4net logger name from the
 * provider manager, falling back to a fixed class logger.
 */
using log4net;

using Ozeki.VoIP;

using GarmeNia.ServiceLocator;
using VeltaBex.GUI.Extension;

namespace VeltaBex.Util {
	/// <summary>
	/// Class that is used to provide implicit extensions
	/// </summary>
	public static class ExtensionEx {
		/// <summary>
		/// Resolved once, when the class is first used.
		/// </summary>
		private static IExtensionProviderManager extensionProviderManager = ServiceLocator.GetService<IExtensionProviderManager>();

		public static ILog GetLogger(this IExtensionBase extension) {
			string name = extensionProviderManager.GetLoggerName(extension);
			if (name != null) {
				return LogManager.GetLogger(name);
			}

			return LogManager.GetLogger("VeltaBex.Util.ExtensionEx");
		}
	}
}
