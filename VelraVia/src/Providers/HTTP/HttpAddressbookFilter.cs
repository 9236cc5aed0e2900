/*
 * Holds page and search-field values for an HTTP addressbook request and turns them into a URL
 * query string by reflecting over its own public properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VeltaBex.Addressbook;

namespace VelraVia.Providers.HTTP
{
	public class HttpAddressbookFilter
    {
        public int PageNumber { get; set; }
        public int RowsPerPage { get; set; }
        public string General { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Company { get; set; }
        public string Email { get; set; }        
        public string Extra { get; set; }
        public string TelephoneNumber { get; set; }        
        public string Address { get; set; }

        /// <summary>
        /// Defaults: first page (0) and 20 rows per page, with every search field left null.
        /// </summary>
        public HttpAddressbookFilter()
        {
            PageNumber = 0;
            RowsPerPage = 20;
        }

        /// <summary>
        /// Copies every search field from the given AddressbookFilter, so a null filter throws
        /// here.
        /// </summary>
        public HttpAddressbookFilter(int pageNumber, int rowsPerPage, AddressbookFilter filter)
        {
            PageNumber = pageNumber;
            RowsPerPage = rowsPerPage;
            General = filter.General;
            FirstName = filter.FirstName;
            LastName = filter.LastName;
            Company = filter.Company;
            Email = filter.Email;
            Extra = filter.Extra;
            TelephoneNumber = filter.TelephoneNumber;
            Address = filter.Address;
        }

        /// <summary>
        /// For example, action "GetEntriesPaged", page 2, 20 rows and Company "Smith &amp; Co"
        /// produce Action=GetEntriesPaged plus PageNumber=2, RowsPerPage=20 and
        /// Company=Smith%20%26%20Co, joined by '&amp;'.
        /// </summary>
        public string GetQueryString(string action)
        {
            var thisType = typeof(HttpAddressbookFilter);
            
            var stringParameters = new Dictionary<string, string>();
            stringParameters.Add("Action", action);

            // The property name becomes the key, so renaming a property changes the parameter the
            // server receives; the int paging values are always sent.
            foreach (var propertyInfo in thisType.GetProperties())
            {
                var value = propertyInfo.GetValue(this, null);
                // Only null values are skipped; an empty string is still sent as "Name=".
                if (value == null)
                {
                    continue;
                }

                stringParameters.Add(propertyInfo.Name, value.ToString());
            }

            // Values are URL-encoded before joining, so a value holding '&' or '='
            // stays a single parameter.
            return string.Join("&", stringParameters.Select(d => string.Format("{0}={1}", d.Key, Uri.EscapeDataString(d.Value ?? string.Empty))));
        }
	}
}
