/*
 * Listens to PBX SIP events and writes an info entry to the line's own logger when a call request
 * arrives on a VoIP provider line. The line is matched against the stored provider configs by SIP
 * user name, by domain or proxy address resolved through DNS, and by remote port. The other SIP
 * events are ignored.
 */
using System;
using log4net;
using VeltaBex;
using GarmeNia;
using GarmeNia.ServiceLocator;
using Ozeki.Network;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Extensions;
using Ozeki.VoIP.SIP;
using VoIPProviderPlugin.Config;
using VoIPProviderPlugin.GUI;
using VoIPProviderPlugin.Log;
using System.ComponentModel.Composition;
using System.Net;

namespace VoIPProviderPlugin
{
    [Export(typeof(IPBXEventListener))]
    class PBXEventListener : IPBXEventListener
    {
        private readonly IVoIPProviderConfigStore voIPProviderConfigStore;

        public PBXEventListener()
        {
            voIPProviderConfigStore = ServiceLocator.GetService<IVoIPProviderConfigStore>();
        }

        #region SIPEvents

        public void OnRegisterReceived(ISIPExtension extension, SIPAddress from, int expires){}
        public void OnRegisterTimedOut(ISIPExtension extension){}
        public void OnUnregisterReceived(ISIPExtension extension){}
        public void OnLogSIPMessage(SIPMessageInfo sipMessage,string userName, Endpoint remoteEndpoint, bool received){}


        public void OnCallRequestReceived(ISessionCall call){
            // Calls whose owner is not a SIP client extension are skipped.
            var extension = ((IBaseCall) call).Owner as ISIPClientExtension;
            if (extension == null)
            {
                return;
            }
            // The remote endpoint of the extension's transport is what the provider configs are
            // compared against below.
            var endpoint = new Endpoint(extension.InstanceInfo.Transport.RemoteEndPoint.Address.ToString(),
                                        extension.InstanceInfo.Transport.Protocol,
                                        extension.InstanceInfo.Transport.RemoteEndPoint.Port);
            var logger = GetLogger(extension.SIPAccount.UserName, endpoint);
            // No entry is written when no config matches; the call itself is not affected.
            if (logger != null)
            {
                logger.LogWithCode(LogCodes.InfoIncomingCall, extension.ExtensionID, ((IBaseCall)call).DialInfo.Dialed, ((IBaseCall)call).DialInfo.CallerID);
            }
        }
#endregion

        /// <summary>
        /// The first config in GetAll order whose user name, address and port all match wins. Its
        /// name comes from GetLoggerId, so this is the same logger name the GUI service uses for
        /// that ID.
        /// </summary>
        private ILog GetLogger(string userName, Endpoint remoteEndpoint)
        {
            foreach (var provider in voIPProviderConfigStore.GetAll())
            {
                if (provider.Username == userName)
                {
                    if (IPEquals(provider.Domain, remoteEndpoint.Address) ||
                IPEquals(provider.ProxyAddr, remoteEndpoint.Address))
                    {
                        if (provider.RemotePort == remoteEndpoint.Port)
                        {
                            return LogManager.GetLogger(VoIPExtensionProvider.GetLoggerId(provider.ID));
                        }
                    }
                }
            }
            return null;
        }

        private bool IPEquals(string voipProviderDomain, string remoteAddress)
        {
            try
            {
                if (string.IsNullOrEmpty(voipProviderDomain))
                {
                    return false;
                }
                // Only the first resolved address is compared, so a host with several addresses
                // matches just that one. Any lookup or parse failure counts as no match.
                var domainAddress = Dns.GetHostAddresses(voipProviderDomain)[0];
                var remoteIPAddress = IPAddress.Parse(remoteAddress);
                return domainAddress.Equals(remoteIPAddress);
            }
            catch (System.Exception)
            {
                return false;
            }
        }
    }
}
