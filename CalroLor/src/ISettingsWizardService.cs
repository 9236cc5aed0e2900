/*
 * Declares the WCF operations a settings wizard client can call: reading and saving email and user
 * details, counting sent messages, building a package, looking up countries and phone prefixes,
 * and switching between IIS and IIS Express.
 */
using System.ServiceModel;


namespace CalroLor
{

	[ServiceContract]
	public interface ISettingsWizardService
	{
		[OperationContract]
		int GetDefaultPort();

		/// <summary>
		/// One-way, so the caller gets no reply and no fault, and a failed save is not reported
		/// back.
		/// </summary>
		[OperationContract(IsOneWay = true)]
		void SetEmailSettings(EmailSettings settings, int numberOfSentEmail);

		[OperationContract]
		void MakeDefaultAPIExtension();

		[OperationContract]
		EmailSettings GetDefaultEmailSettings();

		/// <summary>
		/// Direct callers that omit the count pass 1.
		/// </summary>
		[OperationContract(IsOneWay = true)]
		void IncSentMessageNumber(string localExtension,int numberOfSentEmail = 1);

		[OperationContract(IsOneWay = true)]
		void CreateUser(string username, string password, string emailAddress, string firstName, string lastName);
		[OperationContract(IsOneWay = true)]
		void SaveUserDetails(UserDetailsSettings config, bool sendInHttp);
		[OperationContract]
		UserDetailsSettings GetUserDetails();
		[OperationContract]
		string GetCountryFromWindows();
		[OperationContract]
		string GeneratePackage(UserDetailsSettings userDetailsSettings, string adminEmail);
		[OperationContract]
		AdminInfo GetDefaultAdminInfo();
		[OperationContract]
		string GetCountryForPhoneNumber(string phoneNumber);
		[OperationContract]
		string GetCountryPrefixFromCountry(string country);
		[OperationContract]
		bool IISUsed();
		[OperationContract]
		void SwitchToIIS();
		[OperationContract]
		void SwitchToIISExpress();
	}
}
