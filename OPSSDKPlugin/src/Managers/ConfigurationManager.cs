/*
 * Serves configuration reads and writes from OPS clients through a fixed list of twelve
 * converters, one per configuration kind. A read request returns every kind's configs when the
 * requested type is the name of BaseConfig. Otherwise it returns the list of the converter whose
 * ConfigType matches, or null. A set request picks the converter whose ConfigType equals the
 * runtime type name of the incoming config and applies Add, Modify or Delete to it. Both handlers
 * answer the client even when nothing matched.
 */
using System;
using System.Collections.Generic;
using ExpressionSerialization;
using OPSSDKCommon.Model;
using OPSSDKCommon.Model.Config;
using Ozeki.VoIP.PBX;
using VeltaBex;
using VeltaBex.Config.CallQueues;
using VeltaBex.Config.ConferenceRoom;
using VeltaBex.Config.EchoSound;
using VeltaBex.Config.Email;
using VeltaBex.Config.ISDN;
using VeltaBex.Config.GartatorExtension;
using VeltaBex.Config.RingGroup;
using VeltaBex.Config.SIP;
using VeltaBex.Config.SIPTrunk;
using VeltaBex.Config.Voicemail;
using VeltaBex.Config.WebphoneExtension;
using VeltaBex.GUI.User;
using GarmeNia.ServiceLocator;
using UserConfig = VeltaBex.GUI.User.UserConfig;
using ConferenceRoomConfig = VeltaBex.Config.ConferenceRoom.ConferenceRoomConfig;
using EchoSoundConfig = VeltaBex.Config.EchoSound.EchoSoundConfig;
using EmailConfig = VeltaBex.Config.Email.EmailConfig;
using PSTNConfig = VeltaBex.Config.SIPTrunk.PSTNConfig;
using VoiceMailConfig = VeltaBex.Config.Voicemail.VoiceMailConfig;
using CallQueueConfig = VeltaBex.Config.CallQueues.CallQueueConfig;
using WebphoneExtensionConfig = VeltaBex.Config.WebphoneExtension.WebphoneExtensionConfig;

namespace OPSSDKPlugin.Managers
{
    internal class ConfigurationManager : BaseOpsSdkManager
    {
        private const string LoggerName = "ConfigurationManager";
        private string _baseTypeName;
        private List<IConfigConverter> _configConverters;
        /// <summary>
        /// IDs found in this container are refused on Add.
        /// </summary>
        private IReservationContainer _reservationContainer;

        public ConfigurationManager()
            : base(LoggerName)
        {
            // The name "BaseConfig" is used as the query for all kinds at once.
            _baseTypeName = typeof(BaseConfig).Name;
            _configConverters = new List<IConfigConverter>();
            _configConverters.Add(new ConfigConverter<ConferenceRoomConfig, IConferenceRoomConfigStore, OPSSDKCommon.Model.Config.ConferenceRoomConfig>());
            _configConverters.Add(new ConfigConverter<EchoSoundConfig, IEchoSoundConfigStore, OPSSDKCommon.Model.Config.EchoSoundConfig>());
            _configConverters.Add(new ConfigConverter<EmailConfig, IEmailConfigStore, OPSSDKCommon.Model.Config.EmailConfig>());
            _configConverters.Add(new ConfigConverter<ISDNProviderInfo, IISDNProviderConfigStore, OPSSDKCommon.Model.Config.ISDNConfig>());
            _configConverters.Add(new ConfigConverter<PSTNConfig, ISIPTrunkConfigStore, OPSSDKCommon.Model.Config.PSTNConfig>());
            _configConverters.Add(new ConfigConverter<RingingGroupConfig, IRingGroupConfigStore, OPSSDKCommon.Model.Config.RingGroupConfig>());
            _configConverters.Add(new ConfigConverter<SIPExtensionInfo, ISIPExtensionConfigStore, OPSSDKCommon.Model.Config.SIPAccountConfig>());
            _configConverters.Add(new ConfigConverter<VoiceMailConfig, IVoicemailConfigStore, OPSSDKCommon.Model.Config.VoiceMailConfig>());
			_configConverters.Add(new ConfigConverter<CallQueueConfig, ICallQueueConfigStore, OPSSDKCommon.Model.Config.CallQueueConfig>());
            _configConverters.Add(new ConfigConverter<UserConfig, IUserConfigStore, OPSSDKCommon.Model.Config.UserConfig>());
            _configConverters.Add(new ConfigConverter<WebphoneExtensionConfig, IWebphoneExtensionConfigStore, OPSSDKCommon.Model.Config.WebphoneExtensionConfig>());
            _configConverters.Add(new ConfigConverter<GartaTorExtensionConfig, IGartaTorExtensionConfigStore, OPSSDKCommon.Model.Config.GartatorExtensionConfig>());
            _reservationContainer = ServiceLocator.GetService<IReservationContainer>();
        }

        protected override void OpsClientAdded(OPSClient client)
        {
            client.SetConfigsRequest += ClientSetConfigsRequest;
            client.GetConfigurationRequest += ClientConfigRequest;
        }

        protected override void OpsClientRemoved(OPSClient client)
        {
            client.SetConfigsRequest -= ClientSetConfigsRequest;
            client.GetConfigurationRequest -= ClientConfigRequest;
        }

        private void ClientConfigRequest(object sender, QueryModel model)
        {
            try
            {
                // Any exception is swallowed, leaving Result as it was, and the client still gets
                // a response.
                model.Result = GetObject(model.Type);
            }
            catch (Exception)
            {
            }

            OPSClient client = (OPSClient)sender;
            client.OnQueryResponse(model);
        }

        private void ClientSetConfigsRequest(object sender, SetConfigurationInfo configurationInfo)
        {
            OPSClient client = (OPSClient)sender;
            // Matching uses the runtime type's short name; for example, a SIPAccountConfig
            // instance is handled by the converter whose ConfigType is "SIPAccountConfig".
            string type = configurationInfo.Config.GetType().Name;

            foreach (IConfigConverter converter in _configConverters)
            {
                if (type != converter.ConfigType)
                {
                    continue;
                }

                switch (configurationInfo.Action)
                {
                    case ConfigurationAction.Add:
                        // A reserved ID skips the Add and leaves Result unchanged, but the
                        // response below is still sent.
                        if (_reservationContainer.Contains(configurationInfo.Config.ID))
                        {
                            break;
                        }

                        configurationInfo.Result = converter.Add(configurationInfo.Config);
                        break;
                    case ConfigurationAction.Modify:
                        configurationInfo.Result = converter.Modify(configurationInfo.Config);
                        break;
                    case ConfigurationAction.Delete:
                        configurationInfo.Result = converter.Remove(configurationInfo.Config);
                        break;
                }

                // Only the first converter whose type matches handles the request.
                break;
            }

            // Also sent when no converter matched, with Result left unchanged.
            client.OnSetConfigurationResponse(configurationInfo);
        }

        private ExpressionSerializer CreateSerializer()
        {
            return null;
        }


        private List<BaseConfig> GetObject(string type)
        {
            if (type == _baseTypeName)
            {
                // Concatenates all twelve kinds in the order the converters were added.
                List<BaseConfig> configs = new List<BaseConfig>();

                foreach (IConfigConverter converter in _configConverters)
                {
                    configs.AddRange(converter.GetConfigurations());
                }

                return configs;
            }

            foreach (IConfigConverter converter in _configConverters)
            {
                if (type == converter.ConfigType)
                {
                    return converter.GetConfigurations();
                }
            }

            // An unknown type name gives a null Result.
            return null;
        }
    }
}
