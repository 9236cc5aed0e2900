/*
 * Builds the data for a composer screen over WCF by gathering email sending sources, SMS sending
 * sources and user details into one ComposerGUIModel. Services are pulled from the service locator
 * once per instance. GetGUIModel then queries provider configs by type name, and the user store,
 * on every call. UserInfo is the serializable projection of a user configuration that is sent back
 * to the client.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using GarmeNia.WCF;
using VeltaBex.GUI.Extension;
using Ozeki.VoIP.PBX.Services;
using GarmeNia.ServiceLocator;
using VeltaBex;
using VeltaBex.GUI.User;
using VeltaBex.Config;
using VeltaBex.Config.Email;

namespace ZenvoNo.GUI.Composer
{
    [DataContract]
    public class UserInfo
    {
        /// <summary>
        /// Private setters keep the values fixed once built in code, while DataMember still lets
        /// the data contract serializer set them.
        /// </summary>
        [DataMember]
        public string UserName { get; private set; }

        [DataMember]
        public string FullName { get; private set; }

        [DataMember]
        public string Email { get; private set; }

        [DataMember]
        public string PhoneNumber { get; private set; }

        /// <summary>
        /// ContactDetails is dereferenced without a check, so a user config whose ContactDetails is
        /// null makes this constructor throw.
        /// </summary>
        public UserInfo(UserConfig config)
        {
            this.UserName = config.Username;
            this.FullName = config.ContactDetails.FullName;
            this.Email = config.ContactDetails.Email;
            this.PhoneNumber = config.PhoneNumber;
        }
    }

    [WCFService(typeof(ComposerGUIService), typeof(IComposerGUIService))]
    class ComposerGUIService : IComposerGUIService
    {
        private IExtensionContainer _extensionContainer;
        private IExtensionProviderManager _extensionProviderManager;
        private IUserConfigStore _userConfigStore;

        public ComposerGUIService()
        {
            _extensionContainer = ServiceLocator.GetService<IExtensionContainer>();
            _extensionProviderManager = ServiceLocator.GetService<IExtensionProviderManager>();
            _userConfigStore = ServiceLocator.GetService<IUserConfigStore>();
        }

        public ComposerGUIModel GetGUIModel()
        {
            ComposerGUIModel model = new ComposerGUIModel();
            List<object> emailConfigs = _extensionProviderManager.GetAllConfig("EmailService");
            foreach (object item in emailConfigs)
            {
                try
                {
                    EmailConfig emailConfig = item as EmailConfig;
                    if(emailConfig != null)
                    {
                        model.EmailProviderSources.Add(emailConfig.ID, emailConfig.ID + " (" + emailConfig.DefaultSenderAddress + ")");
                    }
                }
                catch     
                {
                }
            }

            List<object> smsConfigs = new List<object>();
            // The three lookups share one try. If the SMSModem lookup throws, the SMPPConnection
            // entries already added are kept, but SMSExtension is never queried.
            try {
                smsConfigs.AddRange(_extensionProviderManager.GetAllConfig("SMPPConnection"));
                smsConfigs.AddRange(_extensionProviderManager.GetAllConfig("SMSModem"));
                smsConfigs.AddRange(_extensionProviderManager.GetAllConfig("SMSExtension"));
            }
            catch { }

            foreach (object item in smsConfigs)
            {
                try
                {
                    // ISmsConfig is tried first, so sources with a phone number are labelled "ID
                    // (number)". Other base extension configs get the bare ID, and objects of
                    // neither type are skipped.
                    ISmsConfig smsConfig = item as ISmsConfig;
                    if(smsConfig != null)
                    {
                        model.SmsProviderSources.Add(smsConfig.ID, smsConfig.ID + " (" + smsConfig.PhoneNumber + ")");
                        continue;
                    }

                    IBaseExtensionConfig baseExtensionConfig = item as IBaseExtensionConfig;
                    if (baseExtensionConfig != null)
                    {
                        model.SmsProviderSources.Add(baseExtensionConfig.ID, baseExtensionConfig.ID);
                        continue;
                    }
                }
                catch {}
            }

            // Unlike the provider loops, user conversion is not wrapped in a try, so one failing
            // user makes the whole call throw.
            List<UserConfig> userConfigs = _userConfigStore.GetAll();
            foreach (UserConfig item in userConfigs)
            {
                model.UserInfos.Add(new UserInfo(item));
            }

            return model;
        }
    }
}
