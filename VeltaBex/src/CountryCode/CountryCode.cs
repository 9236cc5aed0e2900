/*
 * Describes one country's dialing data: continent, name, country and exit prefixes, trunk
 * prefixes, two- and three-letter codes, language and an Areas dictionary. Setters are private
 * except Language, so values come from a constructor or deserialization, while the two collections
 * stay open for callers to fill.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
#pragma warning disable 1591

namespace VeltaBex.CountryCode
{
    [DataContract]
    public class CountryCode
    {

        [DataMember]
        public string Continent { get; private set; }
        [DataMember]
        public string Country { get; private set; }
        [DataMember]
        public string CountryPrefix { get; private set; }

        [DataMember] 
        public List<string> TrunkPrefix { get; private set; }

        [DataMember]    
        public string ExitPrefix { get; private set; }

        [DataMember]
        public string Alpha2CountryCode { get; private set; }

        [DataMember]
        public string Alpha3CountryCode { get; private set; }

        [DataMember]
        public string Language { get; set; }

        [DataMember]
        public Dictionary<string, string> Areas { get; private set; }

        public CountryCode()
        {
            Areas = new Dictionary<string, string>();
            TrunkPrefix = new List<string>();
        }

        /// <summary>
        /// TrunkPrefix and Areas are not parameters; like the parameterless constructor this one
        /// starts them empty, so neither is null after construction.
        /// </summary>
        public CountryCode(string continent, string country, string countryPrefix, string exitPrefix, string alpha2CountryCode, string alpha3CountryCode, string language)
        {
            Continent = continent;
            Country = country;
            CountryPrefix = countryPrefix;
            Alpha2CountryCode = alpha2CountryCode;
            Alpha3CountryCode = alpha3CountryCode;
            Language = language;
            ExitPrefix = exitPrefix;
            Areas = new Dictionary<string, string>();
            TrunkPrefix = new List<string>();
        }

    }
}
