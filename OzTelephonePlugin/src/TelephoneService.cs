/*
 * Implements ITelephoneService as an MEF export by delegating to collaborators. Configuration
 * reads and writes go to the store obtained from ServiceLocator, MAC and model lookups go to
 * MacResolver and ModelResolver, and discovery goes to StaticContextManager.Instance. The
 * constructor registers the log codes and captures both dependencies before any member can run.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using VeltaBex.Config.Telephones;
using VeltaBex.GUI.Telephones;
using VeltaBex.Telephones;
using GarmeNia.ServiceLocator;
using OzTelephonePlugin.Detection;
using OzTelephonePlugin.Log;

namespace OzTelephonePlugin
{
    [Export(typeof (ITelephoneService))]
    public class TelephoneService : ITelephoneService
    {
        private ITelephoneConfigStore _configStore;
        private StaticContextManager _staticContextManager;

        public TelephoneService()
        {
            LogMessageSource.RegisterCodes();
            _configStore = ServiceLocator.GetService<ITelephoneConfigStore>();
            _staticContextManager = StaticContextManager.Instance;
        }

        #region ITelephoneService Members

        public PhoneConfig Get(string id)
        {
            return _configStore.Get(id);
        }

        public List<PhoneConfig> GetAll()
        {
            return _configStore.GetAll();
        }

        /// <summary>
        /// Phones with a null or empty SipAccount are skipped, so an empty argument never matches.
        /// The first matching phone is returned, or null if none match.
        /// </summary>
        public PhoneConfig GetFromSipAccount(string sipAccount)
        {
            return _configStore.Settings.Elements.FirstOrDefault(
                phone => string.IsNullOrEmpty(phone.SipAccount) == false && phone.SipAccount == sipAccount);
        }

        public string ResolveMacAddress(string ipAddress)
        {
            return MacResolver.Resolve(ipAddress);
        }

        public PhoneModelInfo ResolvePhoneModel(string userAgent, string macAddress)
        {
            return ModelResolver.Resolve(userAgent, macAddress);
        }

        public void Add(PhoneConfig config)
        {
            _configStore.Add(config);
        }

        public void Modify(PhoneConfig config)
        {
            _configStore.Modify(config);
        }

        public void StartDiscovery()
        {
            _staticContextManager.StartDiscover(true, false, null, null);
        }

        #endregion
    }
}
