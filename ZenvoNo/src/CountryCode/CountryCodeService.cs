/*
 * Exposes the country-code lookups as a service that is exported through MEF and marked for WCF
 * hosting, and passes each lookup straight to the shared CountryCodeParser instance. Results
 * depend on that instance having run Init; until then its table is empty, so lookups return an
 * empty list or null. The one method with its own logic turns a phone number into an HTML snippet
 * that shows the number's country details.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Net;
using VeltaBex.CountryCode;
using GarmeNia.Util;
using GarmeNia.WCF;

namespace ZenvoNo.CountryCode
{
    [Export(typeof (ICountryCodeService))]
    [WCFService(typeof(CountryCodeService), typeof(ICountryCodeService))]
    public class CountryCodeService : ICountryCodeService
    {
        public List<VeltaBex.CountryCode.CountryCode> GetCountryCodes()
        {
            return CountryCodeParser.Instance.GetCountryCodes();
        }

        public VeltaBex.CountryCode.CountryCode GetCountryCodeByCountryPrefix(string countryPrefix)
        {
            return CountryCodeParser.Instance.GetCountryCodeByCountryPrefix(countryPrefix);
        }

        public VeltaBex.CountryCode.CountryCode GetCountryCodeByCountryName(string countryName)
        {
            return CountryCodeParser.Instance.GetCountryCodeByCountryName(countryName);
        }

        /// <summary>
        /// preparePhoneNumber is passed on unchanged; false means the caller supplies a number
        /// already in countryprefix+number form.
        /// </summary>
        public VeltaBex.CountryCode.CountryCode GetCountryCodeByPhoneNumber(string phoneNumber, bool preparePhoneNumber = true)
        {
            return CountryCodeParser.Instance.GetCountryCodeByPhoneNumber(phoneNumber, preparePhoneNumber);
        }

        public Tuple<VeltaBex.CountryCode.CountryCode, string> GetCountryCodeAndAreaCodeByPhoneNumber(string phoneNumber)
        {
            return CountryCodeParser.Instance.GetCountryCodeAndAreaCodeByPhoneNumber(phoneNumber);
        }

        /// <summary>
        /// Builds an inline snippet made of a link showing the number, a flag image, and a hidden
        /// block listing country, continent, region, language and country prefix.
        /// </summary>
        public string GetCountryCodeInformationHtml(string phoneNumber)
        {
            string encodedPhoneNumber = WebUtility.HtmlEncode(phoneNumber);

            // Numbers that contain a dot skip the lookup and come back only HTML-encoded.
            if (phoneNumber != null && phoneNumber.Contains("."))
                return encodedPhoneNumber;

            Tuple<VeltaBex.CountryCode.CountryCode, string> tuple =
                CountryCodeParser.Instance.GetCountryCodeAndAreaCodeByPhoneNumber(phoneNumber);
            // When no country matches, only the encoded number is returned.
            if (tuple == null)
                return encodedPhoneNumber;

			// {0} is a fresh id, so each snippet's container and its _info block get their own
			// ids. {1} picks the flag image by two-letter country code. The Region row shows
			// Item2, the matched area name, which is empty when no area matched. {7} is the
			// encoded number and appears twice. Every inserted value is HTML-encoded first.
			return string.Format(@"
                                <div id=""countrycode_{0}"" style=""display: inline;margin: 0px !important"" class=""countryCodeInfo"">                                
                                <a href=""#"">{7}</a>
                                <img src=""/Content/_images/flags_min/{1}.png"" alt=""{2}"" style=""margin: 0px !important"" />
                                <div id=""countrycode_{0}_info"" class=""hidden"">
                                    <table>
                                        <tbody>
                                        <tr>
                                            <td><b>Phone number:</b></td>
                                            <td>{7}</td>
                                        </tr>
                                        <tr>
                                            <td><b>Country:</b></td>
                                            <td>{2}</td>
                                        </tr>
                                        <tr>
                                            <td><b>Continent:</b></td>
                                            <td>{3}</td>
                                        </tr>
                                        <tr>
                                            <td><b>Region:</b></td>
                                            <td>{4}</td>
                                        </tr>
                                        <tr>
                                            <td><b>Language:</b></td>
                                            <td>{5}</td>
                                        </tr>
                                        <tr>
                                            <td><b>Country prefix:</b></td>
                                            <td>{6}</td>
                                        </tr>
                                    </tbody>
                                   </table>
                                </div>
                            </div>", UniqueIdGenerator.GenerateId(), WebUtility.HtmlEncode(tuple.Item1.Alpha2CountryCode), WebUtility.HtmlEncode(tuple.Item1.Country), WebUtility.HtmlEncode(tuple.Item1.Continent), WebUtility.HtmlEncode(tuple.Item2), WebUtility.HtmlEncode(tuple.Item1.Language), WebUtility.HtmlEncode(tuple.Item1.CountryPrefix), encodedPhoneNumber);
        }
    }
}
