/*
 * Serves phone configuration data to a GUI as a WCF service: it pages, sorts and searches the
 * stored phone configs, and passes model, MAC and manufacturer lookups through to resolver
 * helpers. GetPhoneConfigs calls Sort first, which reloads the whole store on each call and picks
 * a key and comparer from a column label. Filtering and paging then run on that ordered list. The
 * comparer classes at the end supply the orderings for strings, dotted IP addresses, integers and
 * dates. GetMacManufacturerInformationHtml turns a manufacturer lookup into an HTML fragment,
 * HTML-encoding the MAC and each manufacturer field before inserting them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using VeltaBex.Config.Telephones;
using VeltaBex.GUI.Abstract;
using VeltaBex.GUI.Telephones;
using VeltaBex.Telephones;
using GarmeNia.ServiceLocator;
using GarmeNia.WCF;
using OzTelephonePlugin.Detection;
using OzTelephonePlugin.Log;
using OzTelephonePlugin.Manufacturers;
using GarmeNia.Util;

namespace OzTelephonePlugin
{
    [WCFService(typeof (TelephoneGUIService), typeof (ITelephoneGUIService))]
    public class TelephoneGUIService : EntityConfigGUIService<PhoneConfig, ITelephoneConfigStore>, ITelephoneGUIService
    {
        /// <summary>
        /// Assigned once in the constructor from the shared StaticContextManager.Instance; each
        /// service instance holds the same reference.
        /// </summary>
        private StaticContextManager _staticContextManager;

        public TelephoneGUIService()
        {
            _staticContextManager = StaticContextManager.Instance;
        }

        /// <summary>
        /// Paging runs after filtering, so with a search pageIndex counts pages of matching phones,
        /// not pages of the whole store. A page past the end yields an empty list.
        /// </summary>
        public List<PhoneConfig> GetPhoneConfigs(int pageIndex, int itemsPerPage, string searchCriteria,
                                                 string orderby,
                                                 bool ascending)
        {
            // The full list is sorted before filtering and paging, so the page boundaries follow
            // the chosen order.
            List<PhoneConfig> phoneConfigs = Sort(orderby, ascending);
            
            // A null search is treated like an empty one, so the filter is skipped and only paging
            // applies.
            if (string.IsNullOrEmpty(searchCriteria))
            {
                // pageIndex is zero-based: page 2 with 10 per page skips 20 and returns items 21
                // to 30.
                return phoneConfigs.Skip(pageIndex*itemsPerPage).Take(itemsPerPage).ToList();
            }

            // Only Brand and UserAgent are lowered before comparing; the IP address and SIP
            // account are matched against the lowered text as they are stored.
            searchCriteria = searchCriteria.ToLower();

            // Phone.Location is read without a null check, unlike Model, SipAccount and the IP
            // address.
            return phoneConfigs.Where(phone =>
                (phone.Model != null && phone.Model.Brand.ToLower().Contains(searchCriteria))
                || (phone.Location.IPAddress != null && phone.Location.IPAddress.Contains(searchCriteria))
                || (phone.SipAccount != null && phone.SipAccount.Contains(searchCriteria))
                || (string.IsNullOrEmpty(phone.UserAgent) == false &&
                     phone.UserAgent.ToLower().Contains(searchCriteria)))
                .Skip(pageIndex * itemsPerPage).Take(itemsPerPage).ToList();
        }

        public override string GetDisplayName()
        {
            return "Phone";
        }

        /// <summary>
        /// An unknown or null sortBy returns the store's own order unchanged.
        /// </summary>
        public List<PhoneConfig> Sort(string sortBy, bool ascending)
        {
            // GetAll comes from the base config service and is read fresh on every call, so each
            // page request re-sorts the full set.
            List<PhoneConfig> configs = ConfigStore.GetAll();
            // Any case that does not reassign this, or that throws and is caught, hands back the
            // store's list as it was loaded.
            List<PhoneConfig> sortedConfigs = configs;
            // The labels are matched exactly and case-sensitively, so "ip address" falls through
            // to the unsorted result.
            switch (sortBy)
            {
                case "MAC Address":
                      {
                          if (ascending)
                          {
                              // A missing MAC sorts as an empty string, ahead of all others when
                              // ascending.
                              sortedConfigs =
                                    configs.OrderBy(i => i.Location.MacAddress ?? string.Empty,
                                                    new StringComparer()).ToList();
                          }
                          else
                          {
                              // Descending puts phones without a MAC last, since they carry the
                              // empty-string key.
                              sortedConfigs =
                                    configs.OrderByDescending(i => i.Location.MacAddress ?? string.Empty,
                                                              new StringComparer()).ToList();
                          }
                          break;
                      }
                case "Last Seen":
                      {
                          if (ascending)
                          {
                              // LastSeen is a DateTime, so no null substitute is needed; ascending
                              // puts the oldest sighting first.
                              sortedConfigs = configs.OrderBy(i => i.LastSeen,
                                                              new DateComparer()).ToList();
                          }
                          else
                          {
                              sortedConfigs = configs.OrderByDescending(i => i.LastSeen,
                                                                        new DateComparer()).ToList();
                          }
                          break;
                      }
                case "IP Address":
                      {
                          if (ascending)
                          {
                              // IPComparer parses every dotted part as an integer; a part that is
                              // not a number sorts ahead of numeric parts.
                              sortedConfigs = configs.OrderBy(i => i.Location.IPAddress,
                                                              new IPComparer()).ToList();
                          }
                          else
                          {
                              sortedConfigs = configs.OrderByDescending(i => i.Location.IPAddress,
                                                                        new IPComparer()).ToList();
                          }
                          break;
                      }
                case "SIP Account":
                      {
                          if (ascending)
                          {
                              // No null substitute here; CompareInfo.Compare ranks a null account
                              // below any string, so null accounts come first when ascending.
                              sortedConfigs = configs.OrderBy(i => i.SipAccount,
                                                              new StringComparer()).ToList();
                          }
                          else
                          {
                              sortedConfigs = configs.OrderByDescending(i => i.SipAccount,
                                                                        new StringComparer()).ToList();
                          }
                          break;
                      }
                case "Model":
                      {
                          try
                          {
                              // A failing comparison is swallowed and the unsorted list is
                              // returned.
                              if (ascending)
                              {
                                  // Phones without a model share the empty-string key and group
                                  // together, first when ascending.
                                  sortedConfigs = configs.OrderBy(i => i.Model != null ? i.Model.Brand : string.Empty,
                                                                  new StringComparer()).ToList();
                              }
                              else
                              {
                                  sortedConfigs = configs.OrderByDescending(
                                    i => i.Model != null ? i.Model.Brand : string.Empty,
                                    new StringComparer()).ToList();
                              }
                          }
                          catch
                          {
                          }
                          break;
                      }
                case "User Agent":
                      {
                          try
                          {
                              if (ascending)
                              {
                                  // A null user agent sorts ahead of every non-null one when
                                  // ascending, as with the SIP account.
                                  sortedConfigs = configs.OrderBy(i => i.UserAgent, new StringComparer()).ToList();
                              }
                              else
                              {
                                  sortedConfigs = configs.OrderByDescending(i => i.UserAgent, new StringComparer()).
                                      ToList();
                              }
                          }
                          catch
                          {
                          }
                          break;
                      }
            }

            // Either a new sorted list or the same list the store returned.
            return sortedConfigs;
        }

        public List<PhoneModelInfo> GetPhoneModels()
        {
            // Passes straight through to ModelResolver; the service adds no filtering of its own.
            return ModelResolver.GetPhoneModels();
        }

        /// <summary>
        /// Counts every stored phone, ignoring any search filter, so it can exceed the number of
        /// search results.
        /// </summary>
        public int GetCount()
        {
            // Reads the element count from the store settings directly instead of loading the list
            // through GetAll.
            return ConfigStore.Settings.Elements.Count;
        }

        public string ResolveMacAddress(string ipAddress)
        {
            return MacResolver.Resolve(ipAddress);
        }

        public PhoneModelInfo ResolvePhoneModel(string userAgent, string macAddress)
        {
            // Both the user agent and the MAC are handed on, so the resolver can use either to
            // identify the model.
            return ModelResolver.Resolve(userAgent, macAddress);
        }

        public PhoneModelInfo GetPhoneModel(string model)
        {
            return ModelResolver.GetPhoneModel(model);
        }

        public MacManufacturer GetMacManufacturerFromMacAddress(string macAddress)
        {
            // Uses the shared parser singleton, so every call consults the same manufacturer data.
            return MacManufacturerParser.Instance.GetManufacturerFromMacAddress(macAddress);
        }

        public MacManufacturer GetMacManufacturerFromManufacturerMacAddressPart(string manufacturerMacAddressPart)
        {
            // Takes only the manufacturer portion of a MAC rather than a full address.
            return MacManufacturerParser.Instance.GetManufacturerFromManufacturerMacAddressPart(
                manufacturerMacAddressPart);
        }

        /// <summary>
        /// An unknown MAC yields an empty string rather than markup, so the caller gets nothing to
        /// render.
        /// </summary>
        public string GetMacManufacturerInformationHtml(string macAddress)
        {
            var manufacturer = GetMacManufacturerFromMacAddress(macAddress);

            if (manufacturer == null)
            {
                return string.Empty;
            }

            // A fresh id per call keeps the element ids unique when several MAC popups share one
            // page.
            var macInformationId = UniqueIdGenerator.GenerateId();

            // The hidden info div's id is the outer div's id plus "_info", which ties the pair
            // together. The doubled quotes in the verbatim string produce literal quotes, and the
            // markup contains no braces, so string.Format only fills the five placeholders.
            return string.Format(@"
                                <div id=""macAddress_{0}"" style=""display: inline;margin: 0px !important"" class=""macAddressInfo"">                                
                                <a href=""#"">{1}</a>
                                <div id=""macAddress_{0}_info"" class=""hidden"">
                                    <table>
                                        <tbody>
                                        <tr>
                                            <td><b>MAC</b>:</td>
                                            <td>{1}</td>
                                        </tr>
                                        <tr>
                                            <td><b>Company</b>:</td>
                                            <td>{2}</td>
                                        </tr>
                                        <tr>
                                            <td><b>Country</b>:</td>
                                            <td>{3}</td>
                                        </tr>
                                        <tr>
                                            <td><b>Address</b>:</td>
                                            <td>{4}</td>
                                        </tr>
                                    </tbody></table>
                                </div>
                            </div>", macInformationId, WebUtility.HtmlEncode(macAddress),
                                                WebUtility.HtmlEncode(manufacturer.ManufacturerCompany),
                                                WebUtility.HtmlEncode(manufacturer.ManufacturerCountry),
                                                WebUtility.HtmlEncode(manufacturer.ManufacturerAddress));
        }
    }

    internal class IPComparer : System.Collections.Generic.IComparer<string>
    {
        #region IComparer<string> Members

        public int Compare(string a, string b)
        {
            // A null address becomes one empty part, which ParsePart turns into -1.
            string[] aparts = (a ?? string.Empty).Split('.');
            string[] bparts = (b ?? string.Empty).Split('.');
            // Zip stops at the shorter address, so addresses that agree on all shared parts
            // compare as equal.
            var results = aparts.Zip(bparts, (x, y) =>
            {
                // A non-numeric part or a null address counts as lower than any number.
                return ParsePart(x).CompareTo(ParsePart(y));
            });
            // Zero when every compared part is equal.
            return results.FirstOrDefault(i => i != 0);
        }

        /// <summary>
        /// Any text int.TryParse rejects maps to -1, such as an empty part from a doubled dot,
        /// letters, or a number beyond int range.
        /// </summary>
        private static int ParsePart(string part)
        {
            int value;
            return int.TryParse(part, out value) ? value : -1;
        }

        #endregion
    }

    /// <summary>
    /// Inside this namespace the name StringComparer resolves to this class, not
    /// System.StringComparer, so the new StringComparer() calls above create this type.
    /// </summary>
    internal class StringComparer : System.Collections.Generic.IComparer<string>
    {
        #region IComparer<string> Members

        /// <summary>
        /// CompareOptions.None keeps case and accents significant, so "Cisco" and "cisco" are not
        /// ranked as equal.
        /// </summary>
        public int Compare(string x, string y)
        {
            // Compares by the current culture, so the order can differ with the server's locale.
            return CultureInfo.CurrentCulture.CompareInfo.Compare(x, y, CompareOptions.None);
        }

        #endregion
    }

    /// <summary>
    /// Values that do not both parse as integers compare as equal.
    /// </summary>
    internal class IntComparer : System.Collections.Generic.IComparer<string>
    {
        #region IComparer<string> Members

        /// <summary>
        /// "7" against "12" gives -1 because the parsed values are compared. "7" against "x" gives
        /// 0 because only one side parses.
        /// </summary>
        public int Compare(string x, string y)
        {
            int ix;
            int iy;
            // The second parse only runs when the first succeeds, and iy is read only inside this
            // branch.
            if ((int.TryParse(x, out ix) && (int.TryParse(y, out iy))))
            {
                if (iy < ix)
                {
                    return 1;
                }

                if (ix < iy)
                {
                    return -1;
                }
            }

            return 0;
        }

        #endregion
    }

    /// <summary>
    /// Gives plain chronological order with the same signs as DateTime.CompareTo. DateTime
    /// comparison uses ticks alone, so values of different DateTimeKind are not converted before
    /// comparing.
    /// </summary>
    internal class DateComparer : System.Collections.Generic.IComparer<DateTime>
    {
        #region IComparer<DateTime> Members

        public int Compare(DateTime x, DateTime y)
        {
            if (y < x)
            {
                return 1;
            }

            if (x < y)
            {
                return -1;
            }

            return 0;
        }

        #endregion
    }
}
