using System . Collections . Generic ;
using System . Linq ;
using System . Runtime . Serialization ;
namespace VeltaBex . GUI . Extension
{
		/// <summary>
		/// Shown status of an extension. NotFound is for an id that does not exist.
		/// </summary>
		[ DataContract ]
		public enum ExtensionGUIStatusType
		{
			[ EnumMember ]
			Enabled ,
			[EnumMember]
			Disabled ,
			[EnumMember]
			Disconnected ,
			[ EnumMember ]
			NotFound ,
			[EnumMember]
			Warning ,
			[EnumMember]
			All ,

			// Names the callers use for the members above.
			Online = Enabled,
			Connected = Enabled,
			Registered = Enabled,
			Working = Enabled,
			OK = Enabled,
			STATUS_READY = Enabled,
			Error = NotFound,
			ErrorNotFound = NotFound,
			NotActive = NotFound,
			USER_INACTIVE = NotFound,
			STATUS_REMOVED = NotFound,
			Unknown = NotFound,
			ERROR = Disconnected,
			STATUS_ERROR = Disconnected,
			ADMIN_INACTIVE = Disabled,
			STATUS_DISABLED = Disabled,
			RunningWithError = Disabled
		}
}
