/*
 * Loads a country-code table from a CSV embedded in the assembly into a dictionary keyed by
 * country prefix. It then answers lookups by prefix, by country name and by phone number; phone
 * lookups first normalize the number against a home country. Init must run before lookups return
 * anything: it fills the dictionary and resolves the home country from the user-details settings.
 * The settings-changed handler fills the home country later if it is still missing. One lock
 * guards the dictionary and the home country, and most lookups take it while they read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using log4net;
using VeltaBex.Config.User;
using VeltaBex.CountryCode;
using VeltaBex.Log;
using GarmeNia;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;

namespace ZenvoNo.CountryCode
{
    public class CountryCodeParser
    {
        /// <summary>
        /// Single shared instance, built when the type is first used; the private constructor
        /// leaves this as the only way to get one.
        /// </summary>
        public static CountryCodeParser Instance = new CountryCodeParser();

        /// <summary>
        /// 0 until Init is first entered, then 1; it is swapped atomically so the CSV is loaded by
        /// one caller only.
        /// </summary>
        private int _initialized;
        private object _objectLock;
        /// <summary>
        /// Record whose Country matches the user's configured country, or null; PreparePhoneNumber
        /// uses its exit, trunk and country prefixes.
        /// </summary>
        private VeltaBex.CountryCode.CountryCode _homeCountry;

        private IUserDetailsConfigStore _userDetailsConfigStore;

        /// <summary>
        /// Keyed by CountryPrefix, with one record per prefix; the areas from every row with that
        /// prefix are merged into its Areas.
        /// </summary>
        private Dictionary<string, VeltaBex.CountryCode.CountryCode> _countryCodes;

        private ILog _logger;

        private CountryCodeParser()
        {
            _countryCodes = new Dictionary<string, VeltaBex.CountryCode.CountryCode>();
            _objectLock = new object();
            _logger = LogManager.GetLogger("ZenvoNo.CountryCodeParser");
            // The settings store is resolved and subscribed to when the instance is built, before
            // Init runs, so a settings change can fill the home country whenever it is still null.
            _userDetailsConfigStore = ServiceLocator.GetService<IUserDetailsConfigStore>();
            this._userDetailsConfigStore.SettingsChanged += UserDetailsConfigStoreOnSettingsChanged;
        }

        public void Init()
        {
            // Any later call returns at once, without waiting for a load that is still running in
            // the first caller.
            if (Interlocked.Exchange(ref this._initialized, 1) != 0)
                return;
            
            lock (this._objectLock)
            {
                System.IO.Stream manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("ZenvoNo.CountryCode.countrycodes.csv");
                // A missing resource, or an empty file below, leaves the dictionary empty and
                // returns before the home country is looked up.
                if (manifestResourceStream == null)
                    return;
                
                using (System.IO.StreamReader reader = new System.IO.StreamReader(manifestResourceStream))
                {
                    string columns = reader.ReadLine();
                    if (columns == null)
                        return;
                    
                    // The header row names the columns; each row cell is matched to its column by
                    // position.
                    string[] splittedColumns = columns.Split(',');
                    string readline;
                    while ((readline = reader.ReadLine()) != null)
                    {
                        try
                        {
                            VeltaBex.CountryCode.CountryCode countryCode = new VeltaBex.CountryCode.CountryCode();
                            string[] splittedRow = readline.Split(',');

                            string area = string.Empty;
                            string areaPrefix = null;
                            for (int i = 0; i < splittedRow.Length; i++)
                            {
                                // Empty cells are skipped, so the record keeps its default value
                                // for that column.
                                if(string.IsNullOrEmpty(splittedRow[i]))
                                    continue;
                                
                                // AreaPrefix and Area are held aside for the merge below;
                                // TrunkPrefix may hold several values separated by ';', and each
                                // one is appended to the list.
                                if (splittedColumns[i] == "AreaPrefix")
                                    areaPrefix = splittedRow[i];
                                else if (splittedColumns[i] == "Area")
                                    area = splittedRow[i];
                                else if (splittedColumns[i] == "TrunkPrefix")
                                    countryCode.TrunkPrefix.AddRange(splittedRow[i].Split(';'));
                                else
                                {
                                    // Any other column is written by reflection, as a string, to
                                    // the public property of the same name; columns with no such
                                    // property are ignored.
                                    PropertyInfo property = countryCode.GetType().GetProperty(splittedColumns[i]);
                                    if (property != null)
                                        property.SetValue(countryCode, splittedRow[i], null);
                                }
                            }

                            // Rows without a country prefix cannot be keyed and are dropped.
                            if (string.IsNullOrEmpty(countryCode.CountryPrefix))
                                continue;

                            // A repeated country prefix keeps the first row's record and only adds
                            // this row's area, unless that area prefix is already present.
                            // Example: a row with CountryPrefix 123 and AreaPrefix 4, then one
                            // with 123 and 56, give one record whose Areas holds keys 4 and 56.
                            if (_countryCodes.ContainsKey(countryCode.CountryPrefix))
                            {
                                if (!string.IsNullOrEmpty(areaPrefix) && !_countryCodes[countryCode.CountryPrefix].Areas.ContainsKey(areaPrefix))
                                    _countryCodes[countryCode.CountryPrefix].Areas.Add(areaPrefix, area);
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(areaPrefix))
                                    countryCode.Areas.Add(areaPrefix, area);
                                _countryCodes.Add(countryCode.CountryPrefix, countryCode);
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failing row, such as one with more cells than the header has
                            // columns, is logged and skipped, and loading goes on with the next
                            // row.
                            this._logger.LogWithCode(PBXLogCodes.CountryCodeParser_LoadFromCsv_InnerException, ex.Message);
                         }
                    }
                }
            }

            try
            {
                // The home country is found by matching the Country property against the
                // configured country name; if nothing matches it stays null and this is logged.
                _homeCountry = GetCountryCodeByCountryName(this._userDetailsConfigStore.Settings.Country);
                if (_homeCountry == null)
                    this._logger.LogWithCode(PBXLogCodes.CountryCodeParser_GetHostCountry_NotFound);
            }
            catch (Exception ex)
            {
                this._logger.LogWithCode(PBXLogCodes.CountryCodeParser_GetHostCountry_Exception, ex.Message);
            }
        }

        public List<VeltaBex.CountryCode.CountryCode> GetCountryCodes()
        {
            // Returns a new list of the stored records, so adding or removing list items does not
            // touch the dictionary; it is built without taking the lock.
            return new List<VeltaBex.CountryCode.CountryCode>(this._countryCodes.Values);
        }

        public VeltaBex.CountryCode.CountryCode GetCountryCodeByCountryPrefix(string countryPrefix)
        {
            lock (this._objectLock)
            {
                // An unknown prefix gives null.
                if (this._countryCodes.ContainsKey(countryPrefix))
                    return this._countryCodes[countryPrefix];
            }

            return null;
        }

        public VeltaBex.CountryCode.CountryCode GetCountryCodeByCountryName(string countryName)
        {
            VeltaBex.CountryCode.CountryCode countryCode;
            
            lock (this._objectLock)
            {
                // Linear scan in which the first record whose Country equals the name wins; with
                // no match, the default pair has a null Value, so null is returned.
                countryCode = this._countryCodes.FirstOrDefault(pair => pair.Value.Country == countryName).Value;
            }

            return countryCode;
        }

        public VeltaBex.CountryCode.CountryCode GetCountryCodeByPhoneNumber(string phoneNumber, bool preparePhoneNumber = true)
        {
            if (preparePhoneNumber)
                phoneNumber = this.PreparePhoneNumber(phoneNumber);
            
            lock (this._objectLock)
            {
                // The first record in dictionary enumeration order whose CountryPrefix starts the
                // number is returned; no longest-prefix choice is made.
                foreach (KeyValuePair<string, VeltaBex.CountryCode.CountryCode> pair in this._countryCodes)
                {
                    if (phoneNumber.StartsWith(pair.Value.CountryPrefix))
                        return pair.Value;
                }
            }
            return null;
        }

        public Tuple<VeltaBex.CountryCode.CountryCode, string> GetCountryCodeAndAreaCodeByPhoneNumber(string phoneNumber)
        {
            // The number is normalized once here and passed on with preparePhoneNumber false, so
            // it is not normalized a second time.
            phoneNumber = this.PreparePhoneNumber(phoneNumber);

            VeltaBex.CountryCode.CountryCode countryCode = CountryCodeParser.Instance.GetCountryCodeByPhoneNumber(phoneNumber, false);
            if (countryCode == null)
                return null;
            
            lock (this._objectLock)
            {
                // Each area is tested by checking whether the country prefix plus the area prefix
                // starts the number, and the first hit returns the area's name (the Areas value),
                // not its prefix. Example: under prefix 123 with areas 4 and 56, number 123567
                // yields the name stored for 56.
                foreach (KeyValuePair<string, string> key in countryCode.Areas)
                {
                    if (phoneNumber.StartsWith(countryCode.CountryPrefix + key.Key))
                        return new Tuple<VeltaBex.CountryCode.CountryCode, string>(countryCode, countryCode.Areas[key.Key]);
                }
            }
            
            // A known country with no matching area gives an empty area string instead of null.
            return new Tuple<VeltaBex.CountryCode.CountryCode, string>(countryCode, string.Empty);
        }
        
        private void UserDetailsConfigStoreOnSettingsChanged(object sender, ConfigurationChangedEventArgs<UserDetailsConfig> configurationChangedEventArgs)
        {
            // Monitor locks are re-entrant, so the nested lock in GetCountryCodeByCountryName does
            // not block here. Once a home country is found it is kept, and later settings changes
            // do not replace it.
            lock (_objectLock)
            {
                if (this._homeCountry != null)
                    return;
                _homeCountry = GetCountryCodeByCountryName(this._userDetailsConfigStore.Settings.Country);
            }
        }

        /// <summary>
        /// Brings a number to the form countryprefix+number: strips "+", then strips the home exit
        /// prefix, or for a number without "+" turns a home trunk prefix into the home country
        /// prefix, or without a home country strips "00".
        /// </summary>
        private string PreparePhoneNumber(string phoneNumber)
        {
            try
            {
                // Example with exit prefix 00, trunk prefix 0 and country prefix 123: +123456 and
                // 00123456 both become 123456, and 0456 becomes 123456. A number that began with +
                // never gets the trunk rewrite.
                bool international = phoneNumber.StartsWith("+");
                if (international)
                    phoneNumber = phoneNumber.Substring(1, phoneNumber.Length - 1);
                if (this._homeCountry != null)
                {
                    if (phoneNumber.StartsWith(_homeCountry.ExitPrefix))
                        phoneNumber = phoneNumber.Substring(_homeCountry.ExitPrefix.Length,
                            phoneNumber.Length - _homeCountry.ExitPrefix.Length);
                    else if (!international)
                    {
                        foreach (string trunkPrefix in _homeCountry.TrunkPrefix)
                        {
                            if (phoneNumber.StartsWith(trunkPrefix))
                            {
                                phoneNumber = _homeCountry.CountryPrefix + phoneNumber.Substring(trunkPrefix.Length,
                                    phoneNumber.Length - trunkPrefix.Length);
                                // Only the first matching trunk prefix is replaced.
                                break;
                            }
                        }
                    }
                }
                else if (phoneNumber.StartsWith("00"))
                    phoneNumber = phoneNumber.Substring(2, phoneNumber.Length - 2);
            }
            catch (Exception ex)
            {
                // On failure the number is returned in whatever state it had reached, and the
                // error is logged.
                this._logger.LogWithCode(PBXLogCodes.CountryCodeParser_PreparePhoneNumber_Exception, ex.Message, phoneNumber ?? string.Empty);
            }

            return phoneNumber;
        }
    }
}
