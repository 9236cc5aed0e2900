/*
 * Addressbook provider that reads entries from a configured HTTP endpoint. Each read builds an
 * "Action=..." query, CreateRequest turns it into a request with the configured method and
 * optional basic credentials, and the response body is parsed as JSON or XML by the shared
 * HttpAddressbookSerializer, chosen from the response Content-Type. Returned entries are stamped
 * with this provider's Id and Name. Send failures and exceptions are logged through the base-class
 * logger and turned into null, zero or an empty page, so callers never see the exception.
 */
using System;
using System.Linq;
using System.Net;
using System.Text;
using VelraVia.Model;
using VeltaBex;
using VeltaBex.Addressbook;
using VeltaBex.Config.Addressbook;
using GarmeNia.Http;
using GarmeNia.Http.Context;
using VelraVia.Config.Providers;

namespace VelraVia.Providers.HTTP
{
    public class HttpAddressbookProvider : AbstractAddressbookProvider
    {
        private const string Action = "Action";
        private const string GetEntriesAction = "GetEntries";
        private const string GetEntriesPagedAction = "GetEntriesPaged";
        private const string GetEntryByIdAction = "GetEntryById";
        private const string GetEntryCountAction = "GetEntryCount";
        private const string ContentType = "Content-Type";
        /// <summary>
        /// Passed as the second HttpRequest constructor argument in CreateRequest.
        /// </summary>
        private const int RequestTimeout = 2;

        public override AddressbookProviderType Type
        {
            get { return AddressbookProviderType.HTTP; }
        }

        /// <summary>
        /// The single shared serializer instance; it holds no per-request state.
        /// </summary>
        private HttpAddressbookSerializer serializer;

        private HttpAuthenticationType authenticationType;
        private HttpMethodType methodType;
        private string username;
        private string password;
        private string url;

        public HttpAddressbookProvider(ProviderConfig config)
            : base(config)
        {
            serializer = HttpAddressbookSerializer.Instance;

            // If the stored text is null or names no enum member, TryParse leaves the field at the
            // enum's default (zero) value and construction continues.
            Enum.TryParse(config.Parameters.Get(HttpAddressbookProviderParams.AuthenticationMode).Value, out authenticationType);
            Enum.TryParse(config.Parameters.Get(HttpAddressbookProviderParams.MethodType).Value, out methodType);
            username = config.Parameters.Get(HttpAddressbookProviderParams.Username).Value;
            password = config.Parameters.Get(HttpAddressbookProviderParams.Password).Value;
            url = config.Parameters.Get(HttpAddressbookProviderParams.Url).Value;
        }

        public override void DeleteEntry(string id)
        {
            return;
        }

        public override void AddEntry(AddressbookEntry entry)
        {
            return;
        }

        public override AddressbookEntry GetEntryById(string id)
        {
            try
            {
                // Built by hand rather than with HttpAddressbookFilter; for example, id 42 gives
                // "Action=GetEntryById&Id=42".
                var queryString = string.Format("{0}={1}&{2}={3}", Action, GetEntryByIdAction, "Id", id);

                var request = CreateRequest(queryString);
                var sendResult = request.Send();

                // A failed send is logged with its status and message, and null is returned before
                // the response is touched.
                if (sendResult.Status != HttpSendStatus.OK)
                {
                    ErrorOccuredDuringSending(GetEntryByIdAction, sendResult.Status + "", sendResult.Message);

                    return null;
                }

                var response = request.Response.Data;
                var contentType = request.Response.HttpHeaders.Get(ContentType);
                // The header decides the parser: JSON for a json media type, otherwise XML.
                var fileType = GetContentType(contentType);

                var result = serializer.GetEntryResult(response, fileType);
                // If the body deserializes to null, this assignment throws; the catch below logs
                // it and the method returns null.
                result.ProviderId = Id;
                result.ProviderName = Name;
                return result;
            }
            catch (Exception exc)
            {
                ErrorOccuredDuringExecution(GetEntryByIdAction, exc.Message);
            }

            return null;
        }

        public override int GetEntryCount()
        {
            try
            {
                var queryString = string.Format("{0}={1}", Action, GetEntryCountAction);

                var request = CreateRequest(queryString);
                var sendResult = request.Send();

                if (sendResult.Status != HttpSendStatus.OK)
                {
                    ErrorOccuredDuringSending(GetEntryCountAction, sendResult.Status + "", sendResult.Message);
                    
                    return 0;
                }

                var response = request.Response.Data;
                // The body must be a bare integer such as "125"; anything else reaches one of the
                // catch blocks and the method returns 0.
                return int.Parse(response);
            }
            catch (FormatException)
            {
                // Non-numeric text is logged with this fixed message; an out-of-range number
                // raises OverflowException, which the general handler logs with its own message.
                ErrorOccuredDuringExecution(GetEntryCountAction, "The response returned was not a valid number");
            }
            catch (Exception exc)
            {
                ErrorOccuredDuringExecution(GetEntryCountAction, exc.Message);
            }

            return 0;
        }

        public override PageResult<AddressbookEntry> GetEntries()
        {
            try
            {
                var queryString = string.Format("{0}={1}", Action, GetEntriesAction);

                var request = CreateRequest(queryString);
                var sendResult = request.Send();

                if (sendResult.Status != HttpSendStatus.OK)
                {
                    ErrorOccuredDuringSending(GetEntriesAction, sendResult.Status + "", sendResult.Message);
                    
                    // An empty page with a total of 0 keeps callers from having to handle null.
                    return new PageResult<AddressbookEntry>(0, new System.Collections.Generic.List<AddressbookEntry>());
                }

                var response = request.Response.Data;
                var contentType = request.Response.HttpHeaders.Get(ContentType);
                var fileType = GetContentType(contentType);

                var result = serializer.GetPageResult(response, fileType);

                // A body that deserializes to nothing, or to a result with no list, is treated as
                // an empty page.
                if (result == null || result.Entries == null)
                {
                    return new PageResult<AddressbookEntry>(0, new System.Collections.Generic.List<AddressbookEntry>());
                }

                // One entry without an id fails the whole page: the exception is caught below,
                // logged, and an empty page is returned.
                if (result.Entries.Any(entry => string.IsNullOrEmpty(entry.id)))
                {
                    throw new System.Collections.Generic.KeyNotFoundException("The addressbook entry must be supplied with a unique ID");
                }

                // Marks each entry with its source provider so callers can tell it apart from
                // entries supplied by other providers.
                foreach (var entry in result.Entries)
                {
                    entry.ProviderId = Id;
                    entry.ProviderName = Name;
                }

                // TotalRecords comes from the server and can be larger than the number of entries
                // in this page.
                return new PageResult<AddressbookEntry>(result.TotalRecords, result.Entries);
            }
            catch (Exception exc)
            {
                ErrorOccuredDuringExecution(GetEntriesAction, exc.Message);
            }

            return new PageResult<AddressbookEntry>(0, new System.Collections.Generic.List<AddressbookEntry>());
        }

        public override PageResult<AddressbookEntry> GetEntriesPaged(int pageNumber, int rowsPerPage, bool ascending, AddressbookFilter filter)
        {
            try
            {
                // Paging and every search field go into the query through HttpAddressbookFilter,
                // which URL-encodes the values.
                var httpFilter = new HttpAddressbookFilter(pageNumber, rowsPerPage, filter);
                var queryString = httpFilter.GetQueryString(GetEntriesPagedAction);

                var request = CreateRequest(queryString);
                var sendResult = request.Send();

                if (sendResult.Status != HttpSendStatus.OK)
                {
                    ErrorOccuredDuringSending(GetEntriesPagedAction, sendResult.Status + "", sendResult.Message);
                    
                    return new PageResult<AddressbookEntry>(0, new System.Collections.Generic.List<AddressbookEntry>());
                }

                var response = request.Response.Data;
                var contentType = request.Response.HttpHeaders.Get(ContentType);
                var fileType = GetContentType(contentType);

                var result = serializer.GetPageResult(response, fileType);

                if (result == null || result.Entries == null)
                {
                    return new PageResult<AddressbookEntry>(0, new System.Collections.Generic.List<AddressbookEntry>());
                }

                if (result.Entries.Any(entry => string.IsNullOrEmpty(entry.id)))
                {
                    throw new System.Collections.Generic.KeyNotFoundException("The addressbook entry must be supplied with a unique ID");
                }

                foreach (var entry in result.Entries)
                {
                    entry.ProviderId = Id;
                    entry.ProviderName = Name;
                }

                return new PageResult<AddressbookEntry>(result.TotalRecords, result.Entries);
            }
            catch (Exception exc)
            {
                ErrorOccuredDuringExecution(GetEntriesPagedAction, exc.Message);
            }

            return new PageResult<AddressbookEntry>(0, new System.Collections.Generic.List<AddressbookEntry>());
        }

        /// <summary>
        /// Builds a new request on every call. GET sends the query as the URL query string; any
        /// other method sends it as the body.
        /// </summary>
        private HttpRequest CreateRequest(string queryString)
        {
            var request = new HttpRequest(url, RequestTimeout);
            request.MethodType = methodType;

            if (authenticationType == HttpAuthenticationType.Basic)
            {
                // Credentials are attached only for Basic mode; any other mode sends the request
                // without them.
                request.BasicAuthentication = new NetworkCredential(username, password);
            }

            if (methodType == HttpMethodType.GET)
            {
                request.QueryString = queryString;
            }
            else
            {
                // Encoding.ASCII turns each non-ASCII character into '?'. Values passed through
                // HttpAddressbookFilter are percent-encoded first, so they are already ASCII.
                request.Data = Encoding.ASCII.GetBytes(queryString);
            }

            return request;
        }

        private AddressbookFileType GetContentType(string contentType)
        {
            // Any Content-Type whose media type ends in "json", e.g. "application/json" or
            // "application/json; charset=utf-8", selects JSON; a missing header falls back to
            // XML.
            if (contentType != null && contentType.Split(';')[0].Trim().ToLower().EndsWith("json"))
            {
                return AddressbookFileType.Json;
            }
            
            // Any other header, such as text/xml or text/plain, is also parsed as XML.
            return AddressbookFileType.Xml;
        }

        private void ErrorOccuredDuringExecution(string action, string message)
        {
            // Used when an exception was thrown while building, sending or parsing a request.
            Logger.ErrorFormat("Error occured while executing a '{0}' request from HTTP provider '{1}': {2}.",
                                               action, Name, message);
        }

        private void ErrorOccuredDuringSending(string action, string status, string message)
        {
            // Used when the send itself reports a non-OK status; placeholder {3} is the provider
            // name, so the argument order differs from the order of the placeholders.
            Logger.ErrorFormat("Error occured while issuing a HTTP request from provider '{3}' using action '{0}'. Request status: {1}; Request message: {2}",
                                               action, status, message, Name);
        }
    }
}
