using System.Runtime.Serialization;

namespace CalroLor
{
	// Enums
	// Enums must have DataContract attribute
	// Values in enum must have EnumMember attribute

	public class ConfigEnums
	{
		/// <summary>
		/// Numeric values travel with the enum name on the wire, so renaming a member or changing
		/// its value breaks clients built against the old contract.
		/// </summary>
		[DataContract]
		public enum AuthenticationType
		{
			[EnumMember]
			NoAuthentication = 0,
			[EnumMember]
			PlainPassword = 1,
			[EnumMember]
			EncryptedPassword = 2
		};

		[DataContract]
		public enum SSLType
		{
			[EnumMember]
			None = 0,
			[EnumMember]
			SslTls = 1,
			[EnumMember]
			StartTls = 2
		};
	}
}
