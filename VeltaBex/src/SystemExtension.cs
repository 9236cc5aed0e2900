using System;

using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Extensions;

namespace VeltaBex {
	/// <summary>
	/// Represents the Extension Type for the System itself.
	/// </summary>
	public class SystemExtension : IExtension {
		/// <summary>
		/// Created eagerly, so Instance is never null and every caller gets the same object.
		/// </summary>
		private static SystemExtension instance = new SystemExtension();

		/// <summary>
		/// Returns the single instance.
		/// </summary>
		public static SystemExtension Instance {
			get {
				return instance;
			}
		}

		/// <summary>
		/// The same value serves as both ExtensionID and Type.
		/// </summary>
		private string id = "SYSTEM";

		/// <summary>
		/// Constructor of SystemExtension. It is private, to ensure one instance!
		/// </summary>
		private SystemExtension() {
		}

		/// <summary>
		/// It is fixed: SYSTEM
		/// </summary>
		public string ExtensionID {
			get {
				return id;
			}
		}

		/// <summary>
		/// Received messages are ignored.
		/// </summary>
		public void OnMessageReceived(Ozeki.VoIP.Message message) {
		}

		/// <summary>
		/// Returns "SYSTEM".
		/// </summary>
		public string Type {
			get {
				return id;
			}
		}

		/// <seealso cref="IExtension.OnCalled"/>
		public void OnCalled(IPBXCall call, IncomingCallParams callParams) {
			// The system identity cannot be called; any attempt to route a call to it throws.
			throw new NotSupportedException();
		}
	}
}
