using System.Runtime.Serialization;

namespace CalroLor
{
	/// <summary>
	/// This class represents the set of configuration values for Email Settings
	/// </summary>
	[DataContract]
	public class EmailSettings
	{

		/// <summary>
		/// Member names form the data contract, so renaming a field changes the serialized name and
		/// older peers lose the value.
		/// </summary>
		[DataMember]
		public string SMTPServerName;

		[DataMember]
		public int Port;

		[DataMember]
		public ConfigEnums.AuthenticationType AuthenticationType;

		[DataMember]
		public ConfigEnums.SSLType SSLType;

		[DataMember]
		public string UserName;

		/// <summary>
		/// Password is sent as a plain string inside the contract; it is serialized with the rest
		/// of the settings.
		/// </summary>
		[DataMember]
		public string Password;

		[DataMember]
		public string LocalExtension;

		/// <summary>
		/// Empty constructor used by serialization
		/// </summary>
		private EmailSettings()
		{
			// No data
		}

		/// <summary>
		/// Contructor for new Email Settings object
		/// </summary>
		/// <param name="sMTPServerName">SMTP Server Name</param>
		/// <param name="port">Port</param>
		/// <param name="authenticationType">Authentication Type</param>
		/// <param name="sSLType">SSL Type</param>
		/// <param name="userName">User Name </param>
		/// <param name="password">Password</param>
		/// <param name="localExtension">Local Extension</param>
		public EmailSettings(string sMTPServerName, int port, ConfigEnums.AuthenticationType authenticationType,
		                     ConfigEnums.SSLType sSLType, string userName, string password, string localExtension)
		{
			// The constructor does no validation: null strings, zero or negative port are stored
			// as given.
			SMTPServerName = sMTPServerName;
			Port = port;
			AuthenticationType = authenticationType;
			SSLType = sSLType;
			UserName = userName;
			Password = password;
			LocalExtension = localExtension;
		}
	}
}
