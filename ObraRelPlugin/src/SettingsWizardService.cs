/*
 * Serves setup calls over WCF, reading and writing configuration through stores that the
 * constructor resolves once and that every method then shares. The country helpers turn the
 * Windows culture, a phone number or a country name into a country name or prefix. SaveUserDetails
 * stores company details and, when asked, queues welcome emails and passes a zipped package to a
 * background upload. SetEmailSettings and GetDefaultEmailSettings convert between the caller's
 * email settings and the stored email configuration, adding a dial-plan rule the first time an
 * email extension is created. The other methods create or update a user, add a default API
 * extension and switch the web server hosting mode.
 */
namespace ObraRelPlugin
{
    using VeltaBex;
    using VeltaBex.Config.DialPlan;
    using VeltaBex.Config.Email;
    using VeltaBex.GUI.User;
    using GarmeNia;
    using GarmeNia.ServiceLocator;
    using CalroLor;
    using System;
    using System.Globalization;
    using System.Linq;
    using EltaTor.Config;
    using VeltaBex.Config.User;
    using VeltaBex.Message.Email;
    using VeltaBex.MessageQueue;
    using System.Text;

    /// <summary>
    /// The Settings Wizard Service.
    /// </summary>
    [GarmeNia.WCF.WCFService(typeof(SettingsWizardService), typeof(ISettingsWizardService))]
    class SettingsWizardService : ISettingsWizardService
    {

        #region Fields

        /// <summary>
        /// Store the web server configurations.
        /// </summary>
        private EltaTor.Config.IWebServerConfigStore webServerConfigStore;

        /// <summary>
        /// Store the email configurations.
        /// </summary>
        private VeltaBex.Config.Email.IEmailConfigStore emailConfigStore;

        /// <summary>
        /// Store the user details configurations.
        /// </summary>
        private VeltaBex.Config.User.IUserDetailsConfigStore userDetailsConfigStore;

        /// <summary>
        /// Builds the zip package of user details that SendHTTPRequest uploads.
        /// </summary>
        private CalroLor.IZipper zipper;

        /// <summary>
        /// Store the default email extension.
        /// </summary>
        private string defaultEmailExtension = "DefaultEmailService";

        /// <summary>
        /// dialplanConfigStore receives the automatic email routing rule, reservationContainer is
        /// checked before an email or API extension ID is added, and pbxConfigStore holds the IIS
        /// flag that the switch methods toggle.
        /// </summary>
        private VeltaBex.Config.DialPlan.IDialplanConfigStore dialplanConfigStore;
        private Ozeki.VoIP.PBX.Services.IExtensionContainer extensionContainer;
        private VeltaBex.IUserConfigStore userConfigStore;
        private VeltaBex.CountryCode.ICountryCodeService countryCodeService;
        private VeltaBex.ApiExtension.IAPIExtensionConfigStore apiExtensionConfigStore;
        private VeltaBex.IReservationContainer reservationContainer;
        private VeltaBex.Config.PBX.IPBXConfigStore pbxConfigStore;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsWizardService"/> class.
        /// </summary>
        public SettingsWizardService()
        {
            // Every dependency is resolved once here and shared by all calls on this instance. The
            // web server and the message queue manager are instead looked up at the moment they
            // are used.
            this.webServerConfigStore = ServiceLocator.GetService<IWebServerConfigStore>();
            this.emailConfigStore = ServiceLocator.GetService<IEmailConfigStore>();
            this.apiExtensionConfigStore = ServiceLocator.GetService<VeltaBex.ApiExtension.IAPIExtensionConfigStore>();
            this.userDetailsConfigStore = ServiceLocator.GetService<IUserDetailsConfigStore>();
            this.reservationContainer = ServiceLocator.GetService<IReservationContainer>();
            this.zipper = ServiceLocator.GetService<IZipper>();
            this.dialplanConfigStore = ServiceLocator.GetService<IDialplanConfigStore>();
            this.extensionContainer = ServiceLocator.GetService<Ozeki.VoIP.PBX.Services.IExtensionContainer>();
            this.pbxConfigStore = ServiceLocator.GetService<VeltaBex.Config.PBX.IPBXConfigStore>();
            this.userConfigStore = ServiceLocator.GetService<VeltaBex.IUserConfigStore>();
            this.countryCodeService = ServiceLocator.GetService<VeltaBex.CountryCode.ICountryCodeService>();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the country part of the current culture's English name, the text between the
        /// first '(' and the last ')'. For "English (United States)", '(' is at 8 and ')' is at 22,
        /// so Substring(9, 13) gives "United States".
        /// </summary>
        public string GetCountryFromWindows()
        {
            try
            {
                string english = CultureInfo.CurrentCulture.EnglishName;
                return english.Substring(english.IndexOf('(') + 1, english.LastIndexOf(')') - english.IndexOf('(') - 1);
            }
            catch
            {
                // A name without parentheses gives IndexOf -1 and a length of -1, which makes
                // Substring throw, so the caller gets an empty string instead.
                return string.Empty;
            }
        }

        /// <summary>
        /// Packages the specified user and email details and returns with the compressed file name.
        /// </summary>
        public string GeneratePackage(UserDetailsSettings userDetailsSettings, string emailAddress)
        {
            return this.zipper.GeneratePackage(userDetailsSettings, emailAddress);
        }

        /// <summary>
        /// Returns with the default admin information.
        /// </summary>
        public AdminInfo GetDefaultAdminInfo()
        {
            // The admin account is looked up by the fixed username "admin". When it is missing, an
            // empty AdminInfo is returned, never null.
            VeltaBex.GUI.User.UserConfig admin = this.userConfigStore.Get("admin");
            if (admin != null)
            {
                return new AdminInfo(admin.Username, admin.Password, admin.ContactDetails.Email, admin.ContactDetails.FirstName, admin.ContactDetails.LastName);
            }
            return new AdminInfo();
        }

        /// <summary>
        /// Returns with the country for the given phone number.
        /// </summary>
        public string GetCountryForPhoneNumber(string phoneNumber)
        {
            try
            {
                // An unknown number or any lookup exception is reported as null and is never
                // passed on to the caller.
                VeltaBex.CountryCode.CountryCode countryCode = countryCodeService.GetCountryCodeByPhoneNumber(phoneNumber, true);
                if (countryCode != null)
                    return countryCode.Country;
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Returns with the country prefix for the given country.
        /// </summary>
        public string GetCountryPrefixFromCountry(string country)
        {
            try
            {
                // Follows the same contract as GetCountryForPhoneNumber: null when the name is
                // unknown or the lookup throws.
                VeltaBex.CountryCode.CountryCode countryCode = countryCodeService.GetCountryCodeByCountryName(country);
                if (countryCode != null)
                    return countryCode.CountryPrefix;
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Increases the number of sent messages.
        /// </summary>
        public void IncSentMessageNumber(string localExtensionName,int numberOfSentEmail=1)
        {
            // The counter changes only when both an extension and an email configuration exist
            // under this name; otherwise the call does nothing.
            var extension = this.extensionContainer.GetExtension(localExtensionName);
            VeltaBex.Config.Email.EmailConfig emailConfig = this.emailConfigStore.Get(localExtensionName);

            if (extension != null && emailConfig != null)
            {
                // The count is added to the stored value, so the default of 1 records one email.
                // The changed config is stored only when it is passed to Modify.
                emailConfig.NumberOfSentMessages += numberOfSentEmail;
                this.emailConfigStore.Modify(emailConfig);
            }
        }

        /// <summary>
        /// Creates a user with the given username and password.
        /// </summary>
        public void CreateUser(string username, string password, string emailAddress, string firstName, string lastName)
        {
            // Works as an upsert. A new user is added with the admin access profile, while an
            // existing user keeps its username and has its password, names, business email and
            // profile overwritten.
            UserConfig userConfig = this.userConfigStore.Get(username);

            if (userConfig == null)
            {
                this.userConfigStore.Add(new VeltaBex.GUI.User.UserConfig(username, password, firstName, lastName, emailAddress, VeltaBex.Config.ACL.ACLConfigDefaultProfileIDs.AdminProfile));
                return;
            }

            userConfig.Password = password;
            userConfig.ContactDetails.FirstName = firstName;
            userConfig.ContactDetails.LastName = lastName;
            userConfig.ContactDetails.BusinessEmail = emailAddress;
            userConfig.AccessProfileId = VeltaBex.Config.ACL.ACLConfigDefaultProfileIDs.AdminProfile;
            this.userConfigStore.Modify(userConfig);
        }

        /// <summary>
        /// Saves the given settings to user details config parameter.
        /// </summary>
        public void SaveUserDetails(UserDetailsSettings config, bool sendInHttp)
        {
            // The details are always stored first; the emails and the upload below run only when
            // sendInHttp is true.
            this.userDetailsConfigStore.Settings = new UserDetailsConfig(config.Company, config.PhoneNum, config.CompanyEmail, config.Country, config.LastName, config.FirstName);
            AdminInfo admin = GetDefaultAdminInfo();

            if (sendInHttp)
            {
                this.SendWelcomeLetter(admin.EmailAddress, admin.FirstName + " " + admin.LastName);
                // Skips a second welcome email when the company address equals the admin address.
                if (config.CompanyEmail != admin.EmailAddress)
                {
                    this.SendWelcomeLetter(config.CompanyEmail, config.Company);
                }

                // Runs after both letters are queued. Failures inside it are swallowed, so the
                // save itself never fails because of the upload.
                this.SendHTTPRequest(config.Company, config.PhoneNum, config.CompanyEmail, config.Country, admin.EmailAddress, admin.FirstName, admin.LastName);
            }
        }

        private void SendWelcomeLetter(string recipientAddress, string recipientName)
        {
            // An empty address skips the letter silently, and an empty name falls back to a
            // placeholder greeting name.
            if (string.IsNullOrEmpty(recipientAddress))
                return;

            if (string.IsNullOrEmpty(recipientName))
                recipientName = "Anonymus";

            // The login link uses the machine's IP address, or loopback when none is found,
            // together with the unsecured port from GetDefaultPort.
            string body = GetWelcomeEmailBody(recipientName, GarmeNia.Util.IPAddressInfo.GetIpAddress() ?? "127.0.0.1", this.GetDefaultPort());
            var msg = new EmailMessage(recipientAddress, recipientAddress, body, "Ozeki Phone System XE - Welcome");
            // The message is only queued here, and delivery happens later through the message
            // queue manager, so this method does not wait for it.
            var manager = ServiceLocator.GetService<IMessageQueueManager>();
            manager.EnqueueMessage(msg);
        }

        public static string GetWelcomeEmailBody(string customerName, string ip, int port)
        {
            return @"Dear " + customerName + @",<br>
                <br>
                Congratulations on your successfull installation of Ozeki Phone System XE. This PBX is <br>
                the most advanced PBX system for Windows today. It is an excellent choice to operate<br> 
                your VoIP telephone network and it allows you to setup automated telephone solutions,<br> 
                such as IVR, voicemail and various callcenter services. <br>
                <br>
                Your Ozeki Phone System XE installation offers an application programming interface (API)<br>
                you can use to build telephony applications. It comes with several free to use example<br>
                projects. Please check out http://www.pbxvendor.example to learn more, or contact us at<br>
                info@pbxvendor.example.<br>
                <br>
                You can login to your PBX system from a web browser by opening the following URL: <br>
                http://" + ip + ":" + port + @"<br>
                <br>
                Enjoy this outstanding PBX!<br>
                <br>
                Ozeki Phone System XE<br>
                www.pbxvendor.example";
        }

        public void SendHTTPRequest(string company, string telephone, string companyEmail, string country, string adminEmail, string firstname, string lastname)
        {
            string targetURI = @"http://pbxvendor.example/index.php?owpn=622&type=installdata";

            UserDetailsSettings config;

            try
            {
                // The package is built synchronously on the caller's thread, so a zip failure is
                // caught by the outer catch. Only the upload runs on a background task.
                config = new UserDetailsSettings(company, telephone, companyEmail, country, lastname, firstname);
                string fileSource = this.GeneratePackage(config, adminEmail);


                // The task is not awaited, so SendHTTPRequest returns at once and any upload error
                // is swallowed inside the task.
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    try
                    {
                        using (var client = new System.Net.WebClient())
                        {
                            client.Headers.Add("Content-Type", "binary/octet-stream");

                            // Posts the zip file at the path that GeneratePackage returned to the
                            // fixed target URI.
                            var result = client.UploadFile(targetURI, "POST", fileSource);
                            System.Text.Encoding.UTF8.GetString(result, 0, result.Length);
                        }
                    }
                    catch (Exception)
                    {
                    }
                });
            }
            catch (Exception)
            {
            }
        }

        public UserDetailsSettings GetUserDetails()
        {
            try
            {
                // Copies the stored settings into a new UserDetailsSettings. If Settings is null,
                // reading it throws and the method returns null.
                return new UserDetailsSettings(this.userDetailsConfigStore.Settings.Company,
                    this.userDetailsConfigStore.Settings.PhoneNum,
                    this.userDetailsConfigStore.Settings.CompanyEmail,
                    this.userDetailsConfigStore.Settings.Country,
                    this.userDetailsConfigStore.Settings.LastName,
                    this.userDetailsConfigStore.Settings.FirstName);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the port to access PBX.
        /// </summary>
        public int GetDefaultPort()
        {
            // Reads the web server configuration named "PBX" and returns the port of its first
            // unsecured binding. It returns 7777 when that configuration or such a binding is
            // missing.
            EltaTor.Config.WebServerConfig config = this.webServerConfigStore.Get("PBX");

            if (config == null)
            {
                return 7777;
            }

            BindingInfo bindingInfo = config.BindingInfos.FirstOrDefault(item => item.IsSecured == false);

            if (bindingInfo == null)
            {
                return 7777;
            }

            return bindingInfo.ListenedPort;
        }

        /// <summary>
        /// Sets the email settings.
        /// </summary>
        /// <param name="settings">The email settings.</param>
        /// <param name="numberOfSentEmail">The number of sent email.</param>
        public void SetEmailSettings(EmailSettings settings, int numberOfSentEmail)
        {
            // The admin's email address goes into the new config. When no admin exists,
            // GetDefaultAdminInfo returns an empty AdminInfo.
            AdminInfo adminInfo = this.GetDefaultAdminInfo();
            string adminEmail = null;

            if (adminInfo != null)
            {
                adminEmail = adminInfo.EmailAddress;
            }

            // A blank extension name falls back to the default email extension. The change is made
            // on settings itself, so the caller sees the name that was used.
            if (string.IsNullOrWhiteSpace(settings.LocalExtension))
            {
                settings.LocalExtension = this.defaultEmailExtension;
            }

            // The two enum types are mapped by member name, through ToString and then Enum.Parse,
            // which throws if the target enum has no member with that name.
            EmailConfig newEmailConfigInfo = new EmailConfig(
                settings.SMTPServerName,
                settings.Port,
                (VeltaBex.Config.Email.AuthenticationType)Enum.Parse(typeof(VeltaBex.Config.Email.AuthenticationType), settings.AuthenticationType.ToString()),
                (VeltaBex.Config.Email.SSLType)Enum.Parse(typeof(VeltaBex.Config.Email.SSLType), settings.SSLType.ToString()),
                settings.UserName,
                settings.Password,
                adminEmail,
                settings.LocalExtension);

            VeltaBex.Config.Email.EmailConfig oldEmailConfigInfo = this.emailConfigStore.Get(settings.LocalExtension);

            // On the first save for this extension, the config is enabled, its ID is set and its
            // counter starts at numberOfSentEmail.
            if (oldEmailConfigInfo == null)
            {
                newEmailConfigInfo.Enabled = true;
                newEmailConfigInfo.ID = settings.LocalExtension;
                newEmailConfigInfo.NumberOfSentMessages = numberOfSentEmail;
                // Routes messages from any extension to the new email extension; the condition
                // added below limits the rule to messages whose MessageType equals "Email".
                RuleInfo rule = new RuleInfo()
                {
                    Source = new RuleSource(VeltaBex.Config.DialPlan.SourceType.AnyExtension, string.Empty),
                    Scope = RuleScope.Messages,
                    Destination = new RuleDestination(DestinationType.Extension, newEmailConfigInfo.ID, 90),
                    Description = "Auto rule for " + newEmailConfigInfo.ID,
                };
                rule.Conditions.AddCondition(new VeltaBex.Config.DialPlan.Conditions.SingleCondition("MessageType", VeltaBex.Config.DialPlan.Conditions.ConditionOperator.Equals, "Email"));

                // Neither the rule nor the config is stored when the ID is reserved, so in that
                // case the call has no effect.
                if (!this.reservationContainer.Contains(newEmailConfigInfo.ID))
                {
                    this.dialplanConfigStore.Add(rule);
                    this.emailConfigStore.Add(newEmailConfigInfo);
                }
            }
            else
            {
                // An update keeps the stored enabled state and adds numberOfSentEmail to the
                // stored counter; for example, 5 stored plus 2 gives 7.
                newEmailConfigInfo.Enabled = oldEmailConfigInfo.Enabled;
                newEmailConfigInfo.NumberOfSentMessages = oldEmailConfigInfo.NumberOfSentMessages + numberOfSentEmail;
                this.emailConfigStore.Modify(newEmailConfigInfo);
            }
        }

        public void MakeDefaultAPIExtension()
        {
            // Extension "9999" is created only when no API extension exists yet and that ID isn't
            // reserved, so repeated calls add at most one.
            if (this.apiExtensionConfigStore.GetAll().Count == 0 && !this.reservationContainer.Contains("9999"))
            {
                this.apiExtensionConfigStore.Add(new VeltaBex.ApiExtension.APIExtensionConfig() { ID = "9999" });
            }
        }

        /// <summary>
        /// Returns with the email settings.
        /// </summary>
        public EmailSettings GetDefaultEmailSettings()
        {
            // Prefers the config under the default extension name and falls back to the last
            // stored config. It returns null when no config exists.
            VeltaBex.Config.Email.EmailConfig oldEmailConfigInfo = this.emailConfigStore.Get(this.defaultEmailExtension);

            if (oldEmailConfigInfo == null)
            {
                oldEmailConfigInfo = this.emailConfigStore.GetAll().LastOrDefault();

                if (oldEmailConfigInfo == null)
                {
                    return null;
                }
            }

            // Enums are mapped back by name, the same way SetEmailSettings maps them forward.
            return new EmailSettings(
                oldEmailConfigInfo.SMTPServerName,
                oldEmailConfigInfo.Port,
                (CalroLor.ConfigEnums.AuthenticationType)Enum.Parse(typeof(CalroLor.ConfigEnums.AuthenticationType), oldEmailConfigInfo.AuthenticationType.ToString()),
                (CalroLor.ConfigEnums.SSLType)Enum.Parse(typeof(CalroLor.ConfigEnums.SSLType), oldEmailConfigInfo.SSLType.ToString()),
                oldEmailConfigInfo.UserName,
                oldEmailConfigInfo.Password,
                oldEmailConfigInfo.ID);
        }

        public bool IISUsed()
        {
            return this.pbxConfigStore.Settings.IISUsed;
        }

        /// <summary>
        /// Each switch method returns early when the requested mode is already set, so the web
        /// server restarts only when the flag actually changes.
        /// </summary>
        public void SwitchToIIS()
        {
            if (IISUsed())
                return;
            // Settings is read, changed and then assigned back; the assignment is what passes the
            // change to the store before the restart.
            var pbxConfig = this.pbxConfigStore.Settings;
            pbxConfig.IISUsed = true;
            this.pbxConfigStore.Settings = pbxConfig;
            EltaTor.IWebServer webServer = ServiceLocator.GetService<EltaTor.IWebServer>();
            webServer.Restart();
        }

        public void SwitchToIISExpress()
        {
            if (!IISUsed())
                return;

            var pbxConfig = this.pbxConfigStore.Settings;
            pbxConfig.IISUsed = false;
            this.pbxConfigStore.Settings = pbxConfig;
            EltaTor.IWebServer webServer = ServiceLocator.GetService<EltaTor.IWebServer>();
            webServer.Restart();
        }

        #endregion Methods
    }
}
