/*
 * Status values an extension can show in the GUI, serialized by name. All sits last, after the
 * concrete states.
 */
using System . Collections . Generic ;
using System . Linq ;
using System . Runtime . Serialization ;
namespace VeltaBex . GUI . Extension
{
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
			All
		}
}
