/*
 * Serves address book lookups from an LDAP directory through System.DirectoryServices. An
 * AddressbookFilter is turned into an LDAP filter string, optionally narrowed by configured
 * objectClass values, and run as a one-level search under the configured base DN. The matching
 * directory entries are then mapped onto AddressbookEntry properties. Connection settings and the
 * attribute mapping are parsed once from the provider's connection parameters into
 * LdapAddressbookProviderParams, where each mapping line becomes an LdapProperty holding attribute
 * names, a value index and a format string. Search results are cached per final filter string in
 * SearchCache objects, and a one-minute timer evicts and disposes stale ones under the same lock
 * the search path holds, so eviction cannot dispose a collection while a page is being read from
 * it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.DirectoryServices;
using System.Linq;
using System.Timers;
using System.Web.WebPages;
using log4net;
using VelraVia.Config.Providers;
using VeltaBex;
using VeltaBex.Addressbook;
using VeltaBex.Config.Addressbook;
using GarmeNia.Util;


namespace VelraVia.Providers.Ldap
{
    /// <summary>
    /// Entries are found by search or by directory path; add and delete requests leave the
    /// directory untouched, and the entry count is reported as -1 rather than computed.
    /// </summary>
    public class LdapAddressbookProvider : AbstractAddressbookProvider
    {
        /// <summary>
        /// Caps each directory search through DirectorySearcher.SizeLimit and is also the page size
        /// GetEntries asks for, so at most this many results are fetched, cached or counted for one
        /// filter.
        /// </summary>
        private const int SearchLimit = 1000;

        private const bool CacheSearches = true;

        /// <summary>
        /// Seconds a cached result may go without a cache hit before the cleanup timer drops it.
        /// </summary>
        private const int CacheUnusedCleanupTime = 120;

        /// <summary>
        /// Seconds after creation after which a cached result is dropped even if it is still being
        /// hit, so directory changes show up within roughly this time plus one timer period.
        /// </summary>
        private const int CacheForceRenewTime = 600;

        /// <summary>
        /// Guards the cache dictionary and the result collections it owns; taken by GetEntriesPaged
        /// and by the timer callback, which System.Timers.Timer runs on a thread-pool thread.
        /// </summary>
        private object sync = new object();

        private Timer cleanupTimer;

        private LdapAddressbookProviderParams config;

        private List<string> supportedProps;

        /// <summary>
        /// Keyed by the final LDAP filter string, including any schema clause, so identical
        /// criteria share one result set whichever page is requested.
        /// </summary>
        private Dictionary<string, SearchCache> cache;

        public LdapAddressbookProvider(ProviderConfig providerConfig)
            : base(providerConfig)
        {
            // Returns null when the server or search DN parameter is missing; the constructor then
            // logs and stops before the cache and cleanup timer are created.
            config = LdapAddressbookProviderParams.FromProviderConfig(providerConfig);
            if (config == null)
            {
                Logger.Error("Failed to find mandatory LDAP parameters");
                return;
            }

            supportedProps = AddressbookUtil.GetAddressbookEntryProps();
            cache = new Dictionary<string, SearchCache>();

            // Fires every 60 seconds, so an entry is removed between 0 and 60 seconds after it
            // passes one of the cache limits.
            cleanupTimer = new Timer(60 * 1000.0);
            cleanupTimer.Elapsed += CleanupTimerOnElapsed;
            cleanupTimer.Start();

            Logger.InfoFormat("Added LDAP provider, using server address {0}, user {1}, search DN {2}", config.Server, config.User, config.SearchDn);
        }

        private void CleanupTimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            // Eviction collects keys first and removes them afterwards, because removing from a
            // Dictionary while enumerating its Values would throw.
            lock(sync)
            {
                List<string> trashFilters = new List<string>();
                DateTime now = DateTime.Now;
                foreach( SearchCache searchCache in cache.Values)
                {
                    // Example: an entry last hit at 10:00:00 is kept at 10:01:59 and removed at
                    // the first tick after 10:02:00; one hit every 30 seconds passes this check
                    // but is removed by the next one once it is older than 600 seconds.
                    if( searchCache.LastUsed.AddSeconds(CacheUnusedCleanupTime).CompareTo(now) < 0)
                    {
                        Logger.Debug("Remove unused search result with filter: " + searchCache.LdapFilter);
                        trashFilters.Add(searchCache.LdapFilter);
                    }
                    else if( searchCache.Created.AddSeconds(CacheForceRenewTime).CompareTo(now)< 0)
                    {
                        Logger.Debug("Remove outdated search result with filter: " + searchCache.LdapFilter);
                        trashFilters.Add(searchCache.LdapFilter);
                    }
                }

                foreach( string trash in trashFilters)
                {
                    // Disposing the SearchResultCollection releases the resources it holds before
                    // the entry is forgotten; GetEntriesPaged cannot be reading it now because
                    // this runs under the same lock.
                    cache[trash].Result.Dispose();
                    cache.Remove(trash);
                }
            }
        }

        public override AddressbookProviderType Type
        {
            get { return AddressbookProviderType.LDAP; }
        }

        public override void DeleteEntry(string id)
        {
        }

        public override void AddEntry(AddressbookEntry entry)
        {
        }

        /// <summary>
        /// Expects an id produced by CreateAddressbookEntry, which is the entry's directory path;
        /// ids not starting with LDAP in any letter case are rejected with null.
        /// </summary>
        public override AddressbookEntry GetEntryById(string id)
        {
            if (!id.StartsWith("LDAP", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            try
            {
                // Binds straight to the path with the configured credentials instead of searching;
                // any exception while binding or reading its properties is logged and gives null.
                DirectoryEntry entry = new DirectoryEntry(id, config.User, config.Pass,
                    config.SecureAuth ? AuthenticationTypes.Secure : AuthenticationTypes.None);
                return CreateAddressbookEntry(entry);
            }
            catch (Exception e)
            {
                Logger.WarnFormat("Failed to find LDAP entry: {0}",e.Message);
                return null;
            }
        }

        public override int GetEntryCount()
        {
            return -1;
        }

        public override PageResult<AddressbookEntry> GetEntries()
        {
            // Asks for page 0 with SearchLimit rows and an empty AddressbookFilter, so one page
            // covers everything a single search can return.
            return GetEntriesPaged(0, SearchLimit, true, new AddressbookFilter());
        }

        /// <summary>
        /// Builds the filter, takes the result set from the cache or runs a new search, then maps
        /// only the requested slice to AddressbookEntry objects. The whole method runs under the
        /// lock, so concurrent callers are served one at a time and the cleanup timer waits. The
        /// ascending flag plays no part here; results keep the order the server returns.
        /// </summary>
        public override PageResult<AddressbookEntry> GetEntriesPaged(int pageNumber, int rowsPerPage, bool ascending, AddressbookFilter filter)
        {
            lock (sync)
            {
                Stopwatch sw = Stopwatch.StartNew();
                LdapFilterBuilder fb = new LdapFilterBuilder(config.Mapping);
                string ldapFilter = GetLdapSearchFilter(fb, filter);
                // A null filter is treated as no mapped attribute for the criteria, and an empty
                // page is returned rather than running the search unfiltered.
                if (ldapFilter == null)
                {
                    Logger.WarnFormat("No existing mapping item can be found for search criteria, return empty result");
                    return new PageResult<AddressbookEntry>(0, new List<AddressbookEntry>());
                }

                if (!string.IsNullOrEmpty(config.Schema))
                {
                    ldapFilter = ApplySchemaFilter(ldapFilter, config.Schema);
                }

                SearchResultCollection results = null;

                SearchCache searchCache;
                if (!cache.TryGetValue(ldapFilter, out searchCache))
                {
                    Logger.DebugFormat("New LDAP search query with filter: " + ldapFilter);
                    DirectorySearcher search = new DirectorySearcher(new DirectoryEntry(string.Format("LDAP://{0}/{1}", config.Server, config.SearchDn),config.User,config.Pass, config.SecureAuth ? AuthenticationTypes.Secure : AuthenticationTypes.None))
                    {
                        SearchScope = SearchScope.OneLevel,
                        SizeLimit = SearchLimit,
                        CacheResults = true,
                        Filter = ldapFilter
                    };

                    // Exceptions from FindAll are logged with the elapsed time and turned into
                    // null, which the code below handles as an empty result.
                    Func<SearchResultCollection> doSearch = () =>
                    {
                        try
                        {
                            var res = search.FindAll();
                            int count = res.Count;
                            return res;
                        }
                        catch (Exception e)
                        {
                            Logger.WarnFormat("LDAP search failed: {0}, took {1} ms", e.Message, sw.ElapsedMilliseconds);
                        }
                        return null;
                    };

                    // ThreadUtil.WaitForResult is given doSearch, the value 5 and a callback that
                    // logs a timeout; a null outcome returns an empty page and caches nothing, so
                    // the same filter is searched again on the next call.
                    results = ThreadUtil.WaitForResult(doSearch, 5, () =>
                    {
                        Logger.WarnFormat("LDAP search timed out: took {0} ms", sw.ElapsedMilliseconds);
                    });

                    if (results == null)
                    {
                        return new PageResult<AddressbookEntry>(0, new List<AddressbookEntry>());
                    }
                    // Only successful searches are cached; from here on the collection is owned by
                    // the cache and disposed by the cleanup timer.
                    cache.Add(ldapFilter, new SearchCache(results, ldapFilter));
                }
                else
                {
                    results = searchCache.Result;
                    // A hit refreshes LastUsed only, so the 600-second age limit still applies.
                    searchCache.UpdateUsage();
                    Logger.DebugFormat("Load search results from cache with filter: " + ldapFilter);
                }

                List<AddressbookEntry> pageEntries = new List<AddressbookEntry>(rowsPerPage);

                // Example: pageNumber 2 with rowsPerPage 25 reads indexes 50 to 74; with 60
                // results only 50 to 59 exist, so the page holds 10 entries and the reported total
                // is 60.
                int startIndex = pageNumber * rowsPerPage;
                for (int i = startIndex; i < startIndex + rowsPerPage; i++)
                {
                    if (i < results.Count)
                    {
                        // GetDirectoryEntry is called only for rows on the page, so properties are
                        // read for those entries alone; entries that map to null are skipped and
                        // the page can be shorter than rowsPerPage.
                        AddressbookEntry abentry = CreateAddressbookEntry(results[i].GetDirectoryEntry());
                        if (abentry != null)
                        {
                            pageEntries.Add(abentry);
                        }
                    }
                }
                Logger.DebugFormat("LDAP fetch took " + sw.ElapsedMilliseconds + " ms");

                // The total is the size of the whole cached result set, capped at SearchLimit, not
                // the number of entries on this page.
                return new PageResult<AddressbookEntry>(results.Count, pageEntries);
            }
        }

        /// <summary>
        /// Joins the comma- or semicolon-separated objectClass names into one clause and ANDs it
        /// with the search filter. Example: schema "person; contact" and filter (sn=*mi*) give
        /// (&amp;(|(objectClass=person)(objectClass=contact))(sn=*mi*)), while a single name gives
        /// (&amp;(objectClass=person)(sn=*mi*)) without the OR wrapper.
        /// </summary>
        private string ApplySchemaFilter(string ldapFilter, string schemasConfig)
        {
            string[] schemas = schemasConfig.Split(new[] { ',', ';' });
            string schemaFilter = "";
            if (schemas.Count() == 0)
            {
                return ldapFilter;
            }
            else if (schemas.Count() == 1)
            {
                schemaFilter = string.Format("(objectClass={0})", schemas[0].Trim());
            }
            else
            {
                foreach (string schema in schemas)
                {
                    schemaFilter += string.Format("(objectClass={0})", schema.Trim());
                }

                schemaFilter = string.Format("(|{0})", schemaFilter);
            }

            // With no search criteria the schema clause alone becomes the filter.
            if (ldapFilter.IsEmpty())
            {
                return schemaFilter;
            }
            return string.Format("(&{0}{1})", schemaFilter, ldapFilter);
        }

        /// <summary>
        /// Fills each supported AddressbookEntry property that has a mapping by reflection under
        /// the same name, always with a string value. Properties without a mapping, or whose value
        /// cannot be formatted, stay unset. The entry path becomes the id, which is what
        /// GetEntryById later binds to.
        /// </summary>
        private AddressbookEntry CreateAddressbookEntry(DirectoryEntry entry)
        {
            if (entry == null)
            {
                return null;
            }

            AddressbookEntry result = new AddressbookEntry();
            foreach (string prop in supportedProps)
            {
                LdapProperty ldapProp;
                if (config.Mapping.TryGetValue(prop, out ldapProp))
                {
                    string val = CombineProperties(entry, ldapProp);
                    if (val != null)
                    {
                        Type entryType = typeof(AddressbookEntry);
                        entryType.GetProperty(prop).SetValue(result, val, null);
                    }
                }
            }

            result.ProviderName = Name;
            result.ProviderId = Id;
            result.id = entry.Path;
            return result;
        }

        /// <summary>
        /// Gathers one value per attribute name in prop.Names and feeds them, in that order, to
        /// prop.Format. A missing or empty attribute contributes an empty string; for a
        /// multi-valued attribute prop.Index selects the value, falling back to the first when
        /// there are too few. Example: Index 1 on values [A, B] gives B, on [A] gives A. A format
        /// error is logged and yields null.
        /// </summary>
        private string CombineProperties(DirectoryEntry entry, LdapProperty prop)
        {
            List<object> fromatParams= new List<object>();
            foreach (string name in prop.Names)
            {
                PropertyValueCollection propertyValueCollection = entry.Properties[name];
                if (propertyValueCollection == null || propertyValueCollection.Count == 0)
                {
                    fromatParams.Add("");
                }
                else
                {
                    fromatParams.Add(propertyValueCollection[propertyValueCollection.Count <= prop.Index ? 0 : prop.Index]);
                }
            }

            try
            {
                return string.Format(prop.Format, fromatParams.ToArray());
            }
            catch (Exception e)
            {
                Logger.Warn("Failed to prepare LDAP properties format string");
            }
            return null;
        }

        /// <summary>
        /// Every criterion is added with OrLike, so filling several fields widens the search rather
        /// than narrowing it: an entry matches if any one attribute matches any one given value.
        /// The names passed are address book property names, given to a builder created with
        /// config.Mapping.
        /// </summary>
        private string GetLdapSearchFilter(LdapFilterBuilder fb, AddressbookFilter filter)
        {
            if (!string.IsNullOrEmpty(filter.FirstName))
            {
                fb.OrLike("FirstName", filter.FirstName);
            }

            if (!string.IsNullOrEmpty(filter.LastName))
            {
                fb.OrLike("LastName", filter.LastName);
            }

            if (!string.IsNullOrEmpty(filter.Company))
            {
                fb.OrLike("Company", filter.Company);
            }

            if (!string.IsNullOrEmpty(filter.TelephoneNumber))
            {
                // The number is spread out with wildcards so stored numbers containing spaces,
                // dashes or other separators still match.
                string wildcardTelephone = WildcardTelephoneNumber(filter.TelephoneNumber);
                fb.OrLike("BusinessTel", wildcardTelephone)
                    .OrLike("HomeTel", wildcardTelephone)
                    .OrLike("OtherTel", wildcardTelephone)
                    .OrLike("MobileTel", wildcardTelephone)
                    .OrLike("Fax", wildcardTelephone);
            }

            if (!string.IsNullOrEmpty(filter.Email))
            {
                fb.OrLike("BusinessEmail", filter.Email)
                    .OrLike("HomeEmail", filter.Email)
                    .OrLike("OtherEmail", filter.Email);
            }

            if (!string.IsNullOrEmpty(filter.Address))
            {
                fb.OrLike("BusinessAddress", filter.Address)
                    .OrLike("HomeAddress", filter.Address)
                    .OrLike("OtherAddress", filter.Address);
            }

            if (!string.IsNullOrEmpty(filter.Extra))
            {
                fb.OrLike("Extra", filter.Extra);
            }

            // The general term is tried against every field at once, including the phone fields,
            // without the wildcard spreading used above.
            if (!string.IsNullOrEmpty(filter.General))
            {
                fb.OrLike("FirstName", filter.General)
                    .OrLike("LastName", filter.General)
                    .OrLike("Company", filter.General)
                    .OrLike("Extra", filter.General)

                    .OrLike("BusinessTel", filter.General)
                    .OrLike("HomeTel", filter.General)
                    .OrLike("OtherTel", filter.General)
                    .OrLike("MobileTel", filter.General)
                    .OrLike("Fax", filter.General)

                    .OrLike("BusinessEmail", filter.General)
                    .OrLike("HomeEmail", filter.General)
                    .OrLike("OtherEmail", filter.General)

                    .OrLike("BusinessAddress", filter.General)
                    .OrLike("HomeAddress", filter.General)
                    .OrLike("OtherAddress", filter.General);
            }

            return fb.GetFilter();
        }

        private string WildcardTelephoneNumber(string telephoneNumber)
        {   
            // Example: "0891" becomes "0*8*9*1".
            return string.Join("*", telephoneNumber.ToCharArray());
        }

        /// <summary>
        /// Stops the eviction timer and clears the field, so a second call does nothing.
        /// </summary>
        public override void ProviderRemoved()
        {
            if (cleanupTimer != null)
            {
                cleanupTimer.Stop();
                cleanupTimer.Dispose();
                cleanupTimer = null;
            }
        }
    }

    /// <summary>
    /// Connection settings and the parsed attribute mapping for one LDAP provider, built only
    /// through FromProviderConfig.
    /// </summary>
    internal class LdapAddressbookProviderParams
    {
        public const string ConnectionParamServer = "server";

        public const string ConnectionParamSearchDn = "searchdn";

        public const string ConnectionParamUser = "user";

        public const string ConnectionParamPassword = "pass";

        public const string ConnectionParamSchemaClasses = "schema";

        public const string ConnectionParamPropertyMapping = "mapping";

        public const string ConnectionParamSecureAuth = "secure_auth";

        public string Server { get; private set; }
            
        public string SearchDn { get; private set; }

        public string User { get; private set; }

        public string Pass { get; private set; }

        public string Schema { get; private set; }

        public bool SecureAuth { get; set; }

        public bool Recursive { get; private set; }

        public Dictionary<string, LdapProperty> Mapping { get; private set; }

        private LdapAddressbookProviderParams(string server, string searchDn, string user, string pass, string schema, string secureAuth, string mapping)
        {
            Server = server;
            SearchDn = searchDn;
            User = user;
            Pass = pass;
            Schema = schema;
            bool parsedSecAuth;
            // SecureAuth stays false unless the parameter parses as a bool, such as "true" or
            // "True"; it selects AuthenticationTypes.Secure over None for every bind.
            if (secureAuth != null && bool.TryParse(secureAuth, out parsedSecAuth))
            {
                SecureAuth = parsedSecAuth;
            }
            ParseMapping(mapping);
        }

        /// <summary>
        /// Takes values by exact, case-sensitive key match; a repeated key keeps its last value and
        /// unknown keys are ignored. Server and search DN are required and null is returned without
        /// them; user, password, schema and mapping may be absent and stay null.
        /// </summary>
        public static LdapAddressbookProviderParams FromProviderConfig(ProviderConfig config)
        {
            string server = null;
            string searchDn = null;
            string user = null, pass = null, schema = null, mapping = null, secureAuth = null;

            foreach (ConnectionParameter param in config.Parameters)
            {
                if (param.Key == ConnectionParamServer)
                {
                    server = param.Value;
                }
                else if (param.Key == ConnectionParamSearchDn)
                {
                    searchDn = param.Value;
                }
                else if (param.Key == ConnectionParamUser)
                {
                    user = param.Value;
                }
                else if (param.Key == ConnectionParamPassword)
                {
                    pass = param.Value;
                }
                else if (param.Key == ConnectionParamSchemaClasses)
                {
                    schema = param.Value;
                }
                else if (param.Key == ConnectionParamPropertyMapping)
                {
                    mapping = param.Value;
                }
                else if (param.Key == ConnectionParamSecureAuth)
                {
                    secureAuth = param.Value;
                }
            }

            if (server == null || searchDn == null)
            {
                return null;
            }

            return new LdapAddressbookProviderParams(server, searchDn, user, pass, schema, secureAuth, mapping);
        }

        /// <summary>
        /// Each line reads Property;ldapSpec;index, e.g. FirstName;givenName;0, Extra;{department}
        /// - {title};0 or BusinessTel;telephoneNumber;1. Lines without exactly three parts or
        /// naming an unknown address book property are skipped, and an unreadable index counts as
        /// 0. Index 0 lets ldapSpec be a template with {attribute} placeholders; any other index
        /// takes ldapSpec as one attribute name. A second line for the same property makes
        /// Dictionary.Add throw.
        /// </summary>
        private void ParseMapping(string mapping)
        {
            Mapping = new Dictionary<string, LdapProperty>();
            string[] lines = (mapping ?? "").Split('\n');
            List<string> addressbookProps = AddressbookUtil.GetAddressbookEntryProps();

            foreach (string line in lines)
            {
                string[] parts = line.Split(';');
                if (parts.Length != 3)
                {
                    continue;
                }

                int index;
                if (!Int32.TryParse(parts[2].Trim(), out index))
                {
                    index = 0;
                }

                string property = parts[0].Trim();
                if (addressbookProps.Contains(property))
                {
                    if (index != 0)
                    {
                        Mapping.Add(property, new LdapProperty(parts[1].Trim(), index));
                    }
                    else
                    {
                        Mapping.Add(property, new LdapProperty(parts[1].Trim()));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Describes how one address book property is built from LDAP attributes: the attribute names
    /// to read, which value of a multi-valued attribute to take, and a positional format string
    /// combining them.
    /// </summary>
    internal class LdapProperty
    {
        public List<string> Names { get; private set; }

        public int Index { get; private set; }

        public string Format { get; private set; }

        public LdapProperty(string name, int index)
        {
            Names = new List<string> { name };
            Format = "{0}";
            Index = index;
        }

        /// <summary>
        /// Turns a template with named placeholders into a positional format. Example: "{sn},
        /// {givenName} ({sn})" gives Names [sn, givenName] and Format "{0}, {1} ({0})", a repeated
        /// name keeping one slot. Text without any {word} is taken as a single attribute name with
        /// Format "{0}".
        /// </summary>
        public LdapProperty(string propertyFormatString)
        {
            Names = new List<string>();
            var matches = System.Text.RegularExpressions.Regex.Matches(propertyFormatString, @"\{(\w+)\}");
            if (matches.Count == 0)
            {
                Names = new List<string>{propertyFormatString};
                Format = "{0}";
                return;
            }

            foreach (System.Text.RegularExpressions.Match match in matches)
            {
                if (match.Groups.Count == 2 && !Names.Contains(match.Groups[1].Value) )
                {
                    Names.Add(match.Groups[1].Value);
                }
            }

            Format = propertyFormatString;
            int numberOfLdapNames = 0;
            foreach (string name in Names)
            {
                Format = Format.Replace("{" + name + "}", "{" + numberOfLdapNames + "}");
                numberOfLdapNames++;
            }
        }
    }

    /// <summary>
    /// One cached search result set with the timestamps the cleanup timer compares against; it
    /// holds the SearchResultCollection until the timer disposes it.
    /// </summary>
    internal class SearchCache
    {
        public SearchResultCollection Result { get; private set; }

        public string LdapFilter { get; set; }

        public DateTime LastUsed { get; private set; }

        public DateTime Created { get; private set; }

        public SearchCache(SearchResultCollection result, string filter)
        {
            Result = result;
            LdapFilter = filter;
            Created = DateTime.Now;
            LastUsed = Created;
        }

        public void UpdateUsage()
        {
            LastUsed = DateTime.Now;
        }
    }
}
