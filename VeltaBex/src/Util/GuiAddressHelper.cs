/*
 * Builds the GUI's base URL from the first binding of the "PBX" web server config and the local IP
 * address. It returns null when the store, the server entry or a binding is missing.
 */
using System.Linq;

using EltaTor.Config;

using GarmeNia.ServiceLocator;
using GarmeNia.Settings;
using GarmeNia.Util;

namespace VeltaBex.Util {
	public class GuiAddressHelper {
		private static IWebServerConfigStore webserverConfig;

		static GuiAddressHelper() {
			webserverConfig = ServiceLocator.GetService<IWebServerConfigStore>();
		}

		public static string GenerateHttpAddress() {
			if (webserverConfig == null) {
				return null;
			}

			var srv = webserverConfig.Get("PBX");
			if (srv == null) {
				return null;
			}

			var binding = srv.BindingInfos.FirstOrDefault();
			if (binding == null) {
				return null;
			}

			string protocol = "http://";
			if (binding.IsSecured) {
				protocol = "https://";
			}

			string address = IPAddressInfo.GetIpAddress();

			return protocol + address + ":" + binding.ListenedPort;
		}
	}
}
