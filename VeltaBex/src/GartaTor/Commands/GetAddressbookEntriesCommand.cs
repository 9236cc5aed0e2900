/*
 * Returns one page of address book entries visible to the authenticated user, filtered by the
 * search parameters. OnStarted checks that the address book service was found, reads the
 * auth_username variable from the context, parses the paging values with defaults, and builds an
 * AddressbookFilter from the text fields. It then picks the provider, queries one page from the
 * service, and returns that page with its total row count. Parameter errors return early; once the
 * query starts, OnCompleted runs on every exit and an exception yields an empty page instead of an
 * error.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using VeltaBex.Addressbook;
using VeltaBex.Config;
using VeltaBex.Config.Addressbook;
using VeltaBex.GartaTor.Commands.ApiExtension;
using VeltaBex.GartaTor.Models;
using GarmeNia.ServiceLocator;

#endregion

namespace VeltaBex.GartaTor.Commands
{
    [GartaTorCommand]
    class GetAddressbookEntriesCommand : AbstractCommand
    {
        #region Properties
        /// <summary>
        /// Gets or sets the provider id.
        /// </summary>
        /// <value>
        /// The provider id.
        /// </value>
        [HttpParam("The ID of the provider which will be queried for addressbook entries (use the GetAddressbookProviders command to get a provider ID)", "")]
        public string ProviderId { get; set; }

        /// <summary>
        /// Gets or sets the page number.
        /// </summary>
        /// <value>
        /// The page number.
        /// </value>
        [HttpParam("The page number which specifies the source page which will be queried for addressbook entries.", "0")]
        public string PageNumber { get; set; }

        /// <summary>
        /// Gets or sets the rows per page.
        /// </summary>
        /// <value>
        /// The rows per page.
        /// </value>
        [HttpParam("Specifies how many entries the response will contain at maximum.", "20")]
        public string RowsPerPage { get; set; }

        /// <summary>
        /// General search query string.
        /// </summary>
        /// <value></value>
        [HttpParam("General search query string.", "")]
        public string General { get; set; }

        /// <summary>
        /// Search by first names.
        /// </summary>
        /// <value></value>
        [HttpParam("Search by first names.", "")]
        public string FirstName { get; set; }

        /// <summary>
        /// Search by last names.
        /// </summary>
        /// <value></value>
        [HttpParam("Search by last names.", "")]
        public string LastName { get; set; }

        /// <summary>
        /// Search by company name.
        /// </summary>
        /// <value></value>
        [HttpParam("Search by company name.", "")]
        public string Company { get; set; }

        /// <summary>
        /// Search by e-mail address.
        /// </summary>
        /// <value></value>
        [HttpParam("Search by e-mail address.", "")]
        public string Email { get; set; }

        /// <summary>
        /// Search by additional information.
        /// </summary>
        /// <value></value>
        [HttpParam("Search by additional information.", "")]
        public string Extra { get; set; }

        /// <summary>
        /// Search by telephone number.
        /// </summary>
        /// <value></value>
        [HttpParam("Search by telephone number.", "")]
        public string TelephoneNumber { get; set; }

        /// <summary>
        /// Search by address.
        /// </summary>
        /// <value></value>
        [HttpParam("Search by address.", "")]
        public string Address { get; set; }
        #endregion
        /// <summary>
        /// Resolved once in the constructor; a null here means no service was found, which
        /// OnStarted reports as NotImplementedCommand rather than throwing.
        /// </summary>
        private IAddressbookService addressbookService;

        /// <summary>
        /// Each instance looks up the service when it is created, so OnStarted needs no lookup of
        /// its own.
        /// </summary>
        public GetAddressbookEntriesCommand()
        {
            addressbookService = ServiceLocator.GetService<IAddressbookService>();
        }

        public override string Name
        {
            get 
            { 
                return "GetAddressbook"; 
            }
        }

        public override string Description
        {
            get 
            { 
                return "Retrieves addressbook entries from Ozeki Phone System XE filtered by the given options"; 
            }
        }

        public override bool RequestSupported
        {
            get
            {
                return true;
            }
        }

        public override bool ResponseSupported
        {
            get
            {
                return false;
            }
        }

        public override bool NeedCall
        {
            get
            {
                return false;
            }
        }

        public override List<ResponseCodes> Responses
        {
            get
            {
                return new List<ResponseCodes>(); ;
            }
        }

        public override CommandCategory Category
        {
            get
            {
                return CommandCategory.Reporting;
            }
        }

        public override CommandResult OnStarted(CommandContext context)
        {
            /// Validate the addressbook service.

            if (addressbookService == null)
            {
                return new CommandResult(ResponseCodes.NotImplementedCommand, Name);
            }

            /// Check auth username.

            var authUserName = context.GetVar("auth_username");

            // Entries are always queried on behalf of a user, so a request without an
            // authenticated name is refused before any parameter parsing.
            if (string.IsNullOrEmpty(authUserName))
            {
                return new CommandResult(ResponseCodes.InvalidParameter, "username", Name);
            }
            
            /// Validate the rows per page parameter.

            int rowsPerPage;

            // Empty means the default of 20 rows, and text such as "ten" fails TryParse and is
            // rejected; zero or negative values parse and are passed on unchanged.
            if (string.IsNullOrEmpty(RowsPerPage))
            {
                rowsPerPage = 20;
            }
            else if (!int.TryParse(RowsPerPage, out rowsPerPage))
            {
                return new CommandResult(ResponseCodes.InvalidParameter, "RowsPerPage", Name);
            }

            /// Validate the page number parameter.

            int pageNumber;

            // The page defaults to 0 when omitted; as with the row count, any parsed integer is
            // passed through without a range check.
            if (string.IsNullOrEmpty(PageNumber))
            {
                pageNumber = 0;
            }
            else if (!int.TryParse(PageNumber, out pageNumber))
            {
                return new CommandResult(ResponseCodes.InvalidParameter, "PageNumber", Name);
            }

            
            /// Construct the filter entry.

            var filterEntry = new AddressbookFilter()
            {
                Address = Address,
                Company = Company,
                Email = Email,
                Extra = Extra,
                FirstName = FirstName,
                General = General,
                LastName = LastName,
                TelephoneNumber = TelephoneNumber,
            };

            /// Take the first provider if none was given by the command.

            var providers = ProviderId == null ? addressbookService.GetProviders(authUserName) : null;

            // providers is only fetched when ProviderId is null, so ProviderId must be tested
            // first; an empty string counts as given and is queried as is.
            if (ProviderId == null && !providers.Any())
            {
                return new CommandResult(ResponseCodes.InvalidParameter, "ProviderId", Name);
            }

            // With no ID given, the first provider the service lists for this user is used; for
            // example, providers A then B give A.
            var provider = ProviderId ?? providers.First().Id;

            /// Query entries.

            PageResult<AddressbookEntry> entries;

            try
            {
                // A one-element list is built because the service takes a list of provider IDs.
                entries = addressbookService.GetEntriesPaged(new List<String>{provider}, pageNumber, rowsPerPage, true, filterEntry, authUserName);

                // A null page is reported as NotImplementedCommand, and the finally block still
                // calls OnCompleted.
                if (entries == null)
                {
                    return new CommandResult(ResponseCodes.NotImplementedCommand, Name);
                }

                // Return result.

                return
                  new AddressbookModel(entries.Items, entries.RowCount);
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs after the return value inside try has been computed, on the success, null
                // and exception paths alike, but not for the early validation returns above.
                OnCompleted(false);
            }

            // Reached only when the query threw; the caller gets an empty page with a row count of
            // 0, the same as a search with no matches.
            return new AddressbookModel(new List<AddressbookEntry>(), 0);
        }
    }
}
