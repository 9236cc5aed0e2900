using System;
using System.Linq;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Collections.Concurrent;
using Ozeki.VoIP;
using Ozeki.VoIP.SIP;
using Ozeki.VoIP.RTP;
using Ozeki.VoIP.Media;
using Ozeki.VoIP.Media.Profile;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Extensions;
using Ozeki.VoIP.PBX.Extensions.SIP;
using Ozeki.VoIP.PBX.Services;
using GarmeNia;
using ServiceLocator = GarmeNia.ServiceLocator;
using GarmeNia.Settings;
using VeltaBex;
using VeltaBex.Config;
using VeltaBex.Config.SIP;
using VeltaBex.Config.SIPTrunk;

namespace TalveRia
{
    #region class SIPTrunkConverter

    /// <summary>
    /// Implements the ISIPExtensionConverter and handles SIP trunk convertation.
    /// </summary>
    [Export(typeof(ISIPExtensionConverter))]
    class SIPTrunkConverter : ISIPExtensionConverter
    {
        #region Private Members
        private ISIPTrunkConfigStore sipTrunkConfigStore;

        // Saved created SIP trunks. If the key does not exist, or the saved trunk wraps another extension, the trunk will be created.
        private ConcurrentDictionary<string, SIPTrunkOutsideLine> trunks;
        #endregion
        /// <summary>
        /// Constructs a SIPTrunkConverter.
        /// </summary>
        public SIPTrunkConverter()
        {
            sipTrunkConfigStore = ServiceLocator.ServiceLocator.GetService<ISIPTrunkConfigStore>();
            trunks = new ConcurrentDictionary<string, SIPTrunkOutsideLine>();
        }

        #region ISIPExtensionConverter Members
        /// <summary>
        /// Convert a SIPExtension to a SIPTrunk. 
        /// If the extension's username or remote address matches a SIP trunk configuration 
        /// it is convert to a SIP trunk and returns the converted trunk.
        /// </summary>
        /// <returns>Null if the converter cannot convert the extension otherwise returns the converted SIP trunk.</returns>
        public ISIPExtension ConvertSIPExtension(ISIPExtension sipExtension)
        {
            var trunkConfigs = sipTrunkConfigStore.GetAll();
            foreach (var trunkConfig in trunkConfigs)
            {
                if (trunkConfig.Mode == PSTNMode.SIPClient)
                {
                    if (trunkConfig.Username == sipExtension.InstanceInfo.Identity.UserName)
                    {
                        return GetExtension(trunkConfig, sipExtension);
                    }
                }
                else
                {
                    if (sipExtension.InstanceInfo.Transport.RemoteEndPoint.Address.ToString() == trunkConfig.GatewayAddress)
                    { 
                        return GetExtension(trunkConfig, sipExtension);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Creates a sip trunk from the trunk config, if not exists or the saved one wraps another extension (the trunk registered again), otherwise returns the saved sip trunk.
        /// </summary>
        /// <param name="pstnConfig">The pstn config to reference with the created trunk.</param>
        /// <param name="sipExtension">The extension to convert to trunk extension.</param>
        private ISIPExtension GetExtension(PSTNConfig pstnConfig, ISIPExtension sipExtension)
        {
            pstnConfig.LastIPAddress = sipExtension.InstanceInfo.Transport.RemoteEndPoint.ToString();
            var established = trunks.AddOrUpdate(pstnConfig.ID, (id) => new SIPTrunkOutsideLine(sipExtension, pstnConfig),
                (id, trunk) => trunk.Extension == sipExtension ? trunk : new SIPTrunkOutsideLine(sipExtension, pstnConfig));
            established.Extension = sipExtension;
            return established;
        }
        #endregion
    }
    #endregion
    #region class PSTNReservationDataProvider

    /// <summary>
    /// Provides a list of PSTN device names for the reservation service in the phone system.
    /// </summary>
    [Export(typeof(IReservationDataProvider))]
    class PSTNReservationDataProvider : IReservationDataProvider
    {
        #region Public
        private ISIPTrunkConfigStore pstnConfigStore;

        /// <summary>
        /// Creates a PSTN reservation data provider and initializes its dependencies.
        /// </summary>
        public PSTNReservationDataProvider()
        {
            pstnConfigStore = ServiceLocator.ServiceLocator.GetService<ISIPTrunkConfigStore>();
        }

        /// <summary>
        /// Returns a list of pstn trunk names that should be reserved. 
        /// If the pstn provider is in Registration mode, then it returns the username of the SIP trunk.
        /// </summary>
        /// <returns>Reservation ids for the defined PSTN providers in the phone system.</returns>
        public List<string> GetReservedIDs()
        {
            // Return the username of the PSTN providers for the reservation list.
            return pstnConfigStore.GetAll().Where(item => item.Mode == PSTNMode.SIPClient).Select(item => item.Username).ToList();
        }

        #endregion
    }
    #endregion
    #region class PSTNAuthProvider

    /// <summary>
    /// A empty implementation of the VeltaBex.IRegAuthProvider.
    /// </summary>
    [Export(typeof(PSTNAuthProvider))]
    class PSTNAuthProvider : IRegAuthProvider
    {		
        public ISIPExtensionInfo GetSIPExtensionInfo(string username)
		{
			return null;
		}
        
        public bool IsExtensionConfigured(string username)
		{
			return false;
		}
        
        public List<string> GetConfiguredExtensions()
		{
			return new List<string>();
		}
        
        public void RegAuthenticationAccepted(ISIPExtension extension, ISIPExtensionInfo extCfg)
		{
		}
	}
	#endregion
}
