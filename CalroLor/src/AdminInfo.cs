/*
 * Carries an administrator's login and contact details as a data contract, so each DataMember
 * property is serialized even though its setter is private.
 */
using System.Runtime.Serialization;

namespace CalroLor
{
	[DataContract]
	public class AdminInfo
	{
		/// <summary>
		/// Leaves every property null; values then come only from deserialization or the other
		/// constructor.
		/// </summary>
		public AdminInfo()
		{
		}

		public AdminInfo(string username, string password, string email, string firstName, string lastName)
		{
			Username = username;
			Password = password;
			EmailAddress = email;
			FirstName = firstName;
			LastName = lastName;
		}

		[DataMember]
		public string Username { get; private set; }

		[DataMember]
		public string Password { get; private set; }

		[DataMember]
		public string FirstName { get; private set; }

		[DataMember]
		public string LastName { get; private set; }

		[DataMember]
		public string EmailAddress { get; private set; }
	}
}
