/*
 * Answers addressbook queries coming from RTMP clients. The constructor hooks the two request
 * events on every client already in the container and on each client added later, and unhooks them
 * when a client is removed. Both handlers ignore requests from clients whose security token does
 * not allow information queries. Otherwise they query the addressbook service with the token's ID
 * and send the result, or an error, back to the same client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VelneZa.Client.Clients;
using VelneZa.Info;
using VelneZa.Info.Addressbook;
using VelneZa.Util;
using VeltaBex.Addressbook;
using VeltaBex.Config.Addressbook;
using GarmeNia.ServiceLocator;

namespace VelneZa.Managers
{
    class AddressbookManager
    {
        private IRtmpClientContainer rtmpClientContainer;
        private IAddressbookService addressbookService;
    
        public AddressbookManager()
        {
            rtmpClientContainer = ServiceLocator.GetService<IRtmpClientContainer>();
            rtmpClientContainer.RtmpClientAdded += RtmpClientContainerOnRtmpClientAdded;
            rtmpClientContainer.RtmpClientRemoved += RtmpClientContainerOnRtmpClientRemoved;

            addressbookService = ServiceLocator.GetService<IAddressbookService>();
          
            // Clients already in the container were added before this manager subscribed, so they
            // are hooked here directly.
            foreach (RTMPClient rtmpClient in rtmpClientContainer.GetRtmpClients())
            {
                rtmpClient.GetAddressbookInfoRequestReceived += RtmpClientOnGetAddressbookInfoRequestReceived;
                rtmpClient.GetAddressbookProvidersRequestReceived += RtmpClientOnGetAddressbookProvidersRequestReceived;
            }
        }
       
        private void RtmpClientContainerOnRtmpClientRemoved(object sender, Ozeki.VoIP.VoIPEventArgs<RTMPClient> voIpEventArgs)
        {
            voIpEventArgs.Item.GetAddressbookInfoRequestReceived -= RtmpClientOnGetAddressbookInfoRequestReceived;
            voIpEventArgs.Item.GetAddressbookProvidersRequestReceived -= RtmpClientOnGetAddressbookProvidersRequestReceived;
        }

        private void RtmpClientContainerOnRtmpClientAdded(object sender, Ozeki.VoIP.VoIPEventArgs<RTMPClient> voIpEventArgs)
        {
            voIpEventArgs.Item.GetAddressbookInfoRequestReceived += RtmpClientOnGetAddressbookInfoRequestReceived;
            voIpEventArgs.Item.GetAddressbookProvidersRequestReceived += RtmpClientOnGetAddressbookProvidersRequestReceived;
        }

        private void RtmpClientOnGetAddressbookProvidersRequestReceived(object sender, EventArgs eventArgs)
        {
            RTMPClient rtmpClient = sender as RTMPClient;

            if (rtmpClient == null)
                return;

            // Rejected or unavailable requests return without any reply to the client.
            if (!rtmpClient.SecurityToken.AllowInformationQueries)
                return;

            if (addressbookService == null)
                return;

            try
            {
                // Service provider entries are copied into VeltaBex provider infos, and the list
                // is wrapped in the VelneZa type of the same name for sending.
                var providers = addressbookService.GetProviders(rtmpClient.SecurityToken.ID).Select(provider => new VeltaBex.Addressbook.AddressbookProviderInfo(provider.Id, provider.Name, provider.Type)).ToList();

                var infos = new VelneZa.Info.Addressbook.AddressbookProviderInfo(providers);
                rtmpClient.SendAddressbookProvidersResult(infos);
            }
            catch (Exception e)
            {
                rtmpClient.ErrorOccured(new ErrorInfo(string.Format("An error occured while querying the addressbook: {0}", e.Message)));
            }
        }

        private void RtmpClientOnGetAddressbookInfoRequestReceived(object sender, AsObjectArgs e)
        {
            RTMPClient rtmpClient = sender as RTMPClient;

            if (rtmpClient == null)
                return;

            if (!rtmpClient.SecurityToken.AllowInformationQueries)
                return;

            if (addressbookService == null)
                return;

            try
            {
                Ozeki.MediaGateway.AsObject args = e.Object;
                var dictionary = args.GetProperties();
                AddressbookFilter filters = args.FromAsObject<AddressbookFilter>();

                int rows = 20;
                int page = 0;
                string provider = string.Empty;

                // When a key is present but not an integer, TryParse leaves the variable at 0, so
                // it is reset: rowsPerPage "abc" gives 20 rows and pageNumber "abc" gives page 0,
                // while a missing key keeps the default.
                if (dictionary.ContainsKey("pageNumber") && !int.TryParse(dictionary["pageNumber"].ToString(), out page))
                    page = 0;

                if(dictionary.ContainsKey("rowsPerPage") && !int.TryParse(dictionary["rowsPerPage"].ToString(), out rows))
                    rows = 20;

                // Without a provider key the first provider for this token is used; First throws
                // when there are none, and the catch reports that to the client as an error.
                provider = dictionary.ContainsKey("provider") ? dictionary["provider"].ToString() :
                    addressbookService.GetProviders(rtmpClient.SecurityToken.ID).First().Id;

                var pageResult = addressbookService.GetEntriesPaged(new List<string>() {provider}, page, rows, true, filters, rtmpClient.SecurityToken.ID);

                // A null page sends no reply.
                if (pageResult == null)
                    return;

                var addressbookInfo = new AddressbookInfo(pageResult.RowCount, pageResult.Items);
                rtmpClient.SendAddressbookInfoResult(addressbookInfo);
            }
            catch (Exception etc)
            {
                // Any failure during the query is sent to the client as an ErrorInfo carrying the
                // exception message.
                rtmpClient.ErrorOccured(new ErrorInfo(string.Format("An error occured while querying the addressbook: {0}", etc.Message)));
            }
        }
    }
}
