using System;
using System.Runtime.Serialization;

namespace CalroLor
{
	/// <summary>
	/// Represents user details Settings
	/// </summary>
	[DataContract]
	public class UserDetailsSettings : EventArgs
	{
		/// <summary>
		/// Properties have private setters, so a client can only fill them through the full
		/// constructor or deserialization.
		/// </summary>
		public UserDetailsSettings()
		{
			// No Data
		}

		/// <summary>
		/// User's Company
		/// </summary>
		[DataMember]
		public string Company { get; private set; }

		/// <summary>
		/// User's Phone number
		/// </summary>
		[DataMember]
		public string PhoneNum { get; private set; }

		/// <summary>
		/// User's company email 
		/// </summary>
		[DataMember]
		public string CompanyEmail { get; private set; }

		/// <summary>
		/// User's Country 
		/// </summary>
		[DataMember]
		public string Country { get; private set; }

		/// <summary>
		/// User's last name
		/// </summary>
		[DataMember]
		public string LastName { get; private set; }

		/// <summary>
		/// User's first name
		/// </summary>
		[DataMember]
		public string FirstName { get; private set; }


		/// <summary>
		/// New User detauls class
		/// </summary>
		/// <param name="company"></param>
		/// <param name="phoneNum"></param>
		/// <param name="companyEmail"></param>
		/// <param name="country">User's Country </param>
		/// <param name="lastName">User's last name</param>
		/// <param name="firstName">User's first name</param>
		public UserDetailsSettings(string company, string phoneNum, string companyEmail, string country, string lastName, string firstName)
		{
			// Parameter order differs from property order (last name before first name), so
			// callers must pass arguments in this order.
			Company = company;
			PhoneNum = phoneNum;
			CompanyEmail = companyEmail;
			Country = country;
			LastName = lastName;
			FirstName = firstName;
		}
	}
}
