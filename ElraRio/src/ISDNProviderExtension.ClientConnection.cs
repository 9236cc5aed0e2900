/*
 * Represents one configured ISDN provider as a PBX extension. The constructor opens a client
 * connection to the provider's IP through a ServerConnection. When asked to reinitialize, it
 * checks the configured controller against the supported ones to set State. Closing drops that
 * connection, and the service layer recreates the whole extension rather than reopening it.
 */
using System;
using System.Collections.Generic;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Logging;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.PBX.Session;
using Ozeki.VoIP.Sockets;
using Ozeki.VoIP.SDK;
using Ozeki.VoIP.PBX.Extensions;
using Mommosoft.Capi;
using Capi;
using VeltaBex.Config.ISDN;
using VeltaBex.Accounting;
using System.Linq;
using VeltaBex.Logging;
using ElraRio.ISDNNumber;
using Ozeki.Net;
using ElraRio.Log;
using GarmeNia;


namespace ElraRio
{
    public class ISDNProviderExtension : ExtensionBase, IISDNProviderExtension
    {
        IAccountingProvider accountingService;
        public string CompanyDomain { get; set; }
        public List<string> PhoneNumbers { get; set; }

        private ClientConnection client;
        private readonly ISDNProviderInfo isdnProviderInfo;
        public override string ExtensionType
        {
            // Fixed type string, the same for every instance whatever its configuration.
            get { return "OzeiSDNProvider"; }
        }

		public ISDNProviderState State { get; set; }
		        

        public ISDNProviderExtension(ISDNProviderInfo isdnProviderInfo, bool attemptISDNReinitialize)
            : base(isdnProviderInfo.ID)
        {
            this.isdnProviderInfo = isdnProviderInfo;
            var server = new ServerConnection(isdnProviderInfo.ProviderIP);
                
            client = new ClientConnection(server);

            // Only the reinitialize path reaches Success or Failed; a freshly added provider stays
            // at Init. Example: configured ISDNController 2 with supported controllers 1 and 2
            // gives Success and associates the numbers; with only controller 1 supported it gives
            // Failed.
            if (attemptISDNReinitialize)
            {
                if (ISDNPhoneNumberMapper.GetAllSupportedControllers().Any(c => c.ControllerNumber == isdnProviderInfo.ISDNController))
                {
                   
                    ISDNPhoneNumberMapper.AssociateISDNNumbersInPBX(isdnProviderInfo, PhoneNumbers);
                    State = ISDNProviderState.Success;                  

                }
                else State = ISDNProviderState.Failed;
            }
            else
            {                
               State = ISDNProviderState.Init;
            }
        }

        public override void Close()
        {
            CloseClientConnection();
        }

        public void CloseClientConnection()
        {
            // Exceptions are swallowed, and client is set to null after a successful close, so
            // repeated calls do nothing and GetClientConnection then returns null.
            try
            {
                if (client != null)
                {
                    client.CloseClientConnection();
                    client = null;
                }
            }
            catch (Exception)
            {
            }
        }

        public ClientConnection GetClientConnection()
        {
            return client;
        }

        public void SetAccountingProvider(IAccountingProvider accounting)
        {
            accountingService = accounting;
        }
    }
}
