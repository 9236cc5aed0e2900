/*
 * Answers registration-authentication queries for SIP extensions from the extension config store
 * and, after an accepted registration, records where the registering device is. The store,
 * telephone service and logger are fetched once in the constructor and shared by every call. After
 * acceptance, the telephone inventory is updated first. Then the extension's last address and user
 * agent are saved, but only if the address changed.
 */
using System;
using System.Collections.Generic;
using log4net;
using VeltaBex;
using VeltaBex.Config.SIP;
using VeltaBex.Config.Telephones;
using VeltaBex.GUI.Telephones;
using VeltaBex.Log;
using VeltaBex.Telephones;
using GarmeNia;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP.PBX.Extensions;
using Ozeki.VoIP.SIP;

namespace ZenvoNo
{
    internal class ConfigStoreRegAuthProvider: IRegAuthProvider
    {
        ISIPExtensionConfigStore extensionConfigStore;
        ITelephoneService telephoneService;
        ILog logger;

        public ConfigStoreRegAuthProvider()
        {
            telephoneService = ServiceLocator.GetService<ITelephoneService>();
            extensionConfigStore = ServiceLocator.GetService<ISIPExtensionConfigStore>();
            logger = LogManager.GetLogger("ZenvoNo.ConfigStoreRegAuthProvider");
        }


        public bool IsExtensionConfigured(string username)
        {
            // Returns false both for unknown usernames and for entries that exist but are
            // disabled.
            SIPExtensionInfo excfg = extensionConfigStore.Get(username);
            return excfg != null && excfg.Enabled;
        }


        public List<string> GetConfiguredExtensions()
        {
            List<string> result = new List<string>();
            List<SIPExtensionInfo> configuredExtensions = extensionConfigStore.GetAll();
            foreach (SIPExtensionInfo extensionInfo in configuredExtensions)
            {
                result.Add(extensionInfo.ID);
            }

            return result;
        }


        public ISIPExtensionInfo GetSIPExtensionInfo(string username)
        {
            SIPExtensionInfo excfg = extensionConfigStore.Get(username);
            if (excfg == null)
            {
                return null;
            }

            // A disabled entry is logged with its ID, and the caller gets null just as for a
            // missing one.
            if (!excfg.Enabled)
            {
                logger.LogWithCode(PBXLogCodes.SIPACCOUNTDISABLED, excfg.ID);
                return null;
            }

            return excfg;
        }


        public void RegAuthenticationAccepted(ISIPExtension extension, ISIPExtensionInfo extCfg)
        {
            // Anything that is not the store's own SIPExtensionInfo type is left untouched.
            SIPExtensionInfo cfg = extCfg as SIPExtensionInfo;
            if (cfg == null)
            {
                return;
            }
                

            string address = extension.InstanceInfo.Transport.RemoteEndPoint.Address.ToString();
            int port = extension.InstanceInfo.Transport.RemoteEndPoint.Port;


            // When the locator supplied no telephone service, phone tracking is skipped but the
            // extension record is still updated.
            if (telephoneService != null)
            {
                UpdatePhoneConfig(cfg,address,port,extension);
            }

            // Example: a phone re-registering from the stored address returns here, so the store
            // is written only on an address change, and the user agent is not refreshed either.
            if (cfg.LastIPAddress == address)
            {
                return;
            }
                
            // extCfg and cfg are the same object, so these assignments reach the store through
            // Modify(cfg).
            extCfg.LastIPAddress = address;
            extCfg.UserAgentName = extension.InstanceInfo.UserAgent;
            extensionConfigStore.Modify(cfg);
        }


        void UpdatePhoneConfig(SIPExtensionInfo config, string remoteAddress, int remotePort, ISIPExtension extension)
        {
            // Every exception from the telephone service is caught and discarded, so a failed
            // phone update does not stop the registration from being accepted.
            try
            {
                PhoneConfig phone = telephoneService.GetFromSipAccount(config.ID);
                string macAddress = telephoneService.ResolveMacAddress(remoteAddress);
                // Lookup order is first the phone bound to this SIP account, then a phone whose
                // location ID matches the current address, MAC and port.
                if (phone == null)//If there's no phone with the same sipaccount value
                {
                    //Look for phone config with the same address and macaddress
                    PhoneLocationInfo info = new PhoneLocationInfo(remoteAddress, macAddress, remotePort);
                    phone = telephoneService.Get(info.ID);
                }

                // With no match either way, a new phone entry is created, bound to this account
                // and stamped with the current time.
                if (phone == null)
                {
                    // Uses the user agent reported by the current registration.
                    PhoneConfig newConfig = new PhoneConfig(remoteAddress, macAddress, remotePort, extension.InstanceInfo.UserAgent, telephoneService.ResolvePhoneModel(extension.InstanceInfo.UserAgent, macAddress))
                    {
                        LastSeen = DateTime.Now,
                        SipAccount = config.ID
                    };
                    telephoneService.Add(newConfig);
                }
                else
                {
                    // The location is replaced only when the IP or port changed, and then it also
                    // takes the freshly resolved MAC.
                    if (phone.Location.IPAddress != remoteAddress || phone.Location.Port != remotePort)
                    {
                        phone.Location = new PhoneLocationInfo(remoteAddress, macAddress, remotePort);
                    }

                    phone.UserAgent = extension.InstanceInfo.UserAgent;
                    phone.SipAccount = config.ID;
                    // A known model with a brand is kept; otherwise a resolved model replaces it,
                    // and a null result keeps the old value.
                    if (phone.Model == null || phone.Model.Brand == null)
                    {
                        PhoneModelInfo info = telephoneService.ResolvePhoneModel(extension.InstanceInfo.UserAgent,macAddress);
                        if (info != null)
                        {
                            phone.Model = info;
                        }
                    }
                    if (phone.ConfigUrl == null)
                    {
                        phone.ConfigUrl = String.Format("http://{0}:{1}", phone.Location.IPAddress,
                                                        phone.Model != null ? phone.Model.DefaultConfigPort : 80);
                    }
                    
                    telephoneService.Modify(phone);
                }
            }
            catch
            {
            }
        }
    }
}
