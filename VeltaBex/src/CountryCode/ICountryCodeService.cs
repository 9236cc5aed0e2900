/*
 * WCF service contract for looking up country calling codes by prefix, country name or phone
 * number, and for rendering a number's country information as HTML.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace VeltaBex.CountryCode
{
	[ServiceContract]
	public interface ICountryCodeService
	{
		[OperationContract]
		List<CountryCode> GetCountryCodes ( ) ;

		[OperationContract]
		CountryCode GetCountryCodeByCountryPrefix ( string countryPrefix ) ;

		[OperationContract]
		CountryCode GetCountryCodeByCountryName ( string countryName ) ;

		[OperationContract]
		CountryCode GetCountryCodeByPhoneNumber ( string phoneNumber , bool preparePhoneNumber = true ) ;

		/// <summary>
		/// Returns the matched country together with an area code string in one tuple.
		/// </summary>
		[OperationContract]
		Tuple < CountryCode , string > GetCountryCodeAndAreaCodeByPhoneNumber ( string phoneNumber ) ;

		[OperationContract]
		string GetCountryCodeInformationHtml ( string phoneNumber ) ;
	}
}
