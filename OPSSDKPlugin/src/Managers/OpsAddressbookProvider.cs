/*
 * Exposes an address book whose entries live on a remote OPS client, turning each synchronous
 * lookup into a request/response exchange. Each query method builds a request and passes it to
 * WaitForResponse, which stores a callback under the request's id, sends the request through the
 * client and blocks for up to five seconds. The client's four response events all land in
 * OnAddressbookResponse, which removes and runs the matching callback to hand back the response
 * and release the waiting thread. Results are converted from the common model to the local entry
 * type, and a timeout or disposal yields null, zero or an empty page.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using OPSSDKCommon.Model;
using OPSSDKCommon.Model.Addressbook;
using VeltaBex.Addressbook;
using AddressbookFilter = VeltaBex.Addressbook.AddressbookFilter;

namespace OPSSDKPlugin.Managers
{
    internal class OpsAddressbookProvider : VeltaBex.Addressbook.IAddressbookProvider
    {
        private const string OpsAddressbookProviderName = "OPS SDK Addressbook provider";

        /// <summary>
        /// These names double as the switch labels that select which client call WaitForResponse
        /// makes.
        /// </summary>
        private const string GetAddressbookEntryById = nameof(GetAddressbookEntryById);
        private const string GetAddressbookEntryCount = nameof(GetAddressbookEntryCount);
        private const string GetAddressbookEntries = nameof(GetAddressbookEntries);
        private const string GetAddressbookEntriesPaged = nameof(GetAddressbookEntriesPaged);

        /// <summary>
        /// Pending callbacks keyed by RequestId; an entry lives from sending a request until its
        /// response, timeout or disposal.
        /// </summary>
        private ConcurrentDictionary<string, Action<RequestModel>> addressbookActions;
        private OPSClient opsClient;
        /// <summary>
        /// 0 until Dispose runs, then 1; kept as an int so Interlocked.Exchange can flip it
        /// atomically.
        /// </summary>
        private int disposed;

        public AddressbookProviderType Type { get; private set; }

        public string Id { get; private set; }

        public string Name { get; private set; }

        public OpsAddressbookProvider(AddressbookProvider providerInfo, OPSClient client)
        {
            Type = AddressbookProviderType.API;
            // Falls back to a new GUID when the given info has no id, so there is always an Id to
            // stamp on entries and paged requests.
            Id = providerInfo.Id ?? Guid.NewGuid().ToString();
            Name = providerInfo.Name ?? OpsAddressbookProviderName;

            addressbookActions = new ConcurrentDictionary<string, Action<RequestModel>>();

            opsClient = client;
            // One handler serves all four responses because matching is done by RequestId, not by
            // which event fired.
            opsClient.GetAddressbookEntriesResponse += OnAddressbookResponse;
            opsClient.GetAddressbookEntryCountResponse += OnAddressbookResponse;
            opsClient.GetAddressbookEntriesPagedResponse += OnAddressbookResponse;
            opsClient.GetAddressbookEntryByIdResponse += OnAddressbookResponse;
        }

        #region Addressbook Provider Wrapper methods

        public void DeleteEntry(string id)
        {
        }

        public void ProviderRemoved()
        {
        }

        public void AddEntry(VeltaBex.Config.Addressbook.AddressbookEntry entry)
        {
        }

        #endregion

        public VeltaBex.Config.Addressbook.AddressbookEntry GetEntryById(string id)
        {
            var request = new AddressbookQueryRequest
            {
                Id = id
            };

            // The cast yields null on timeout, on disposal, or when the response is of another
            // type, and each of these ends in the null return.
            var response = WaitForResponse(request, GetAddressbookEntryById) as AddressbookQueryRequest;
            if (null != response && null != response.Entry)
            {
                return GetAddressbookEntry(response.Entry);
            }

            return null;
        }

        public int GetEntryCount()
        {
            var request = new AddressbookQueryRequest();

            var response = WaitForResponse(request, GetAddressbookEntryCount) as AddressbookQueryRequest;
            if (null != response)
            {
                // On timeout this returns 0, which is indistinguishable from an empty address
                // book.
                return response.EntryCount;
            }

            return 0;
        }

        public VeltaBex.PageResult<VeltaBex.Config.Addressbook.AddressbookEntry> GetEntries()
        {
            // Unlike the paged query, this request carries no page, filter or provider id.
            var request = new AddressbookRequest();
            var response = WaitForResponse(request, GetAddressbookEntries) as AddressbookRequest;
            if (null != response && null != response.Entries)
            {
                var count =  response.Entries.TotalRecords;
                var entries = response.Entries.Entries;
                return new VeltaBex.PageResult<VeltaBex.Config.Addressbook.AddressbookEntry>(count, entries.Select(entry => GetAddressbookEntry(entry)).ToList());
            }

            return new VeltaBex.PageResult<VeltaBex.Config.Addressbook.AddressbookEntry>(0, new System.Collections.Generic.List<VeltaBex.Config.Addressbook.AddressbookEntry>());
        }

        public VeltaBex.PageResult<VeltaBex.Config.Addressbook.AddressbookEntry> GetEntriesPaged(int pageNumber, int rowsPerPage, bool ascending,
            AddressbookFilter filter)
        {
            // GetAddressbookFilter dereferences the filter, so a null filter throws here before
            // anything is sent.
            var request = new AddressbookRequest
            {
                PageNumber = pageNumber,
                RowsPerPage = rowsPerPage,
                Filter = GetAddressbookFilter(filter),
                ProviderId = Id
            };

            var response = WaitForResponse(request, GetAddressbookEntriesPaged) as AddressbookRequest;
            if (null != response && null != response.Entries)
            {
                var count = response.Entries.TotalRecords;
                var entries = response.Entries.Entries;
                return new VeltaBex.PageResult<VeltaBex.Config.Addressbook.AddressbookEntry>(count,
                    entries.Select(entry => GetAddressbookEntry(entry)).ToList());
            }

            return new VeltaBex.PageResult<VeltaBex.Config.Addressbook.AddressbookEntry>(0, new System.Collections.Generic.List<VeltaBex.Config.Addressbook.AddressbookEntry>());
        }

        public void Dispose()
        {
            //avoid multiple dispose
            if (Interlocked.Exchange(ref disposed, 1) != 0)
                return;

            try
            {
                if (opsClient != null)
                {
                    opsClient.GetAddressbookEntriesResponse -= OnAddressbookResponse;
                    opsClient.GetAddressbookEntryCountResponse -= OnAddressbookResponse;
                    opsClient.GetAddressbookEntriesPagedResponse -= OnAddressbookResponse;
                    opsClient.GetAddressbookEntryByIdResponse -= OnAddressbookResponse;
                }

                // Invoking each pending callback with null releases any thread blocked in
                // WaitForResponse, which then returns null instead of waiting out the timeout.
                foreach (var action in addressbookActions.Values)
                {
                    action.Invoke(null);
                }
                addressbookActions.Clear();
            }
            catch
            {
                // ignored
            }
        }

        private void OnAddressbookResponse(object sender, RequestModel response)
        {
            Action<RequestModel> action;
            // TryRemove lets each callback run at most once when a response races a timeout or
            // Dispose. Responses with no pending id, such as ones arriving after a timeout, are
            // ignored.
            if (addressbookActions.TryRemove(response.RequestId, out action))
            {
                action(response);
            }
        }

        private RequestModel WaitForResponse(RequestModel request, string methodName)
        {
            // Starts as the request itself and is replaced by whatever the callback receives: the
            // response, or null.
            var req = request;

            using (var resetEvent = new ManualResetEventSlim(false))
            {
                // Registered before the request is sent, so a response that arrives at once still
                // finds its callback.
                addressbookActions.TryAdd(request.RequestId, res =>
                {
                    req = res;
                    resetEvent.Set();
                });

                // A method name not listed here sends nothing, so the wait below simply times out.
                switch (methodName)
                {
                    case GetAddressbookEntryById:
                        opsClient.GetAddressbookEntryById(request as AddressbookQueryRequest);
                        break;
                    case GetAddressbookEntryCount:
                        opsClient.GetAddressbookEntryCount(request as AddressbookQueryRequest);
                        break;
                    case GetAddressbookEntries:
                        opsClient.GetAddressbookEntries(request as AddressbookRequest);
                        break;
                    case GetAddressbookEntriesPaged:
                        opsClient.GetAddressbookEntriesPaged(request as AddressbookRequest);
                        break;
                }

                // On timeout the callback is removed and run with null, making req null. If the
                // response won the race, TryRemove fails and req already holds the response.
                if (resetEvent.Wait(TimeSpan.FromSeconds(5)) == false)
                {
                    Action<RequestModel> action;
                    if (addressbookActions.TryRemove(request.RequestId, out action))
                    {
                        action.Invoke(null);
                    }
                }
            }

            return req;
        }

        /// <summary>
        /// ProviderId and ProviderName come from this provider, not from the remote entry, so each
        /// entry is tagged with the provider that returned it.
        /// </summary>
        private VeltaBex.Config.Addressbook.AddressbookEntry GetAddressbookEntry(AddressbookEntry entry)
        {
            return new VeltaBex.Config.Addressbook.AddressbookEntry
            {
                id = entry.Id,
                FirstName = entry.FirstName,
                LastName = entry.LastName,
                Company = entry.Company,
                Extra = entry.Extra,
                ProviderId = Id,
                ProviderName = Name,
                BusinessTel = entry.BusinessTel,
                HomeTel = entry.HomeTel,
                OtherTel = entry.OtherTel,
                MobileTel = entry.MobileTel,
                Fax = entry.Fax,
                BusinessEmail = entry.BusinessEmail,
                HomeEmail = entry.HomeEmail,
                OtherEmail = entry.OtherEmail,
                BusinessAddress = entry.BusinessAddress,
                HomeAddress = entry.HomeAddress,
                OtherAddress = entry.OtherAddress
            };
        }

        private OPSSDKCommon.Model.Addressbook.AddressbookFilter GetAddressbookFilter(AddressbookFilter filter)
        {
            return new OPSSDKCommon.Model.Addressbook.AddressbookFilter
            {
                General = filter.General,
                FirstName = filter.FirstName,
                LastName = filter.LastName,
                Company = filter.Company,
                Email = filter.Email,
                Extra = filter.Extra,
                TelephoneNumber = filter.TelephoneNumber,
                Address = filter.Address
            };
        }
    }
}
