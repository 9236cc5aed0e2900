/*
 * Edits the installation details. On load, it builds the form from the stored details and adds the
 * "admin" user's name and e-mail plus the sorted country names. On post, it converts the form back
 * and writes the admin fields onto that user. Each direction looks the admin user up again. The
 * user and country code services are created when the controller is constructed.
 */
namespace ZenvoNo.GUI.User.NewUserControllers
{
    using global::ZenvoNo.GUI.User.Models;
    using VeltaBex.Config.User;
    using VeltaBex.CountryCode;
    using VeltaBex.GUI.ConfigGenerator;
    using VeltaBex.GUI.User;
    using EltaTor;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Mvc;

    [ControllerExport("UserDetailsConfigGenerator")]
    public class UserDetailsConfigGeneratorController :
        BaseConfigGeneratorController<UserDetailsConfig, UserDetailsConfigModel, IUserDetailsGUIService>
    {
        #region Constructors

        public UserDetailsConfigGeneratorController()
        {
            this.userGuiService = this.CreateWCFService<IUserGUIService>();
            this.countryCodeService = this.CreateWCFService<ICountryCodeService>();
        }

        #endregion

        #region Constants

        public const string Name = "UserDetailsConfigGenerator";

        #endregion

        #region Properties

        public override string GetDetailsControllerName
        {
            get { return "PreferencesBar"; }
        }

        protected override string GetDisplayName
        {
            get { return "Installation details"; }
        }

        public override string CancelRedirectUrl
        {
            get { return "/PreferencesBar/Index?subMenu=CompanyInformation"; }
        }

        public override string PostRedirectUrl
        {
            get { return this.CancelRedirectUrl; }
        }

        #endregion

        #region Overrides

        protected override UserDetailsConfigModel GetModelFromConfig(UserDetailsConfig config,
                                                                     IUserDetailsGUIService guiService)
        {
            UserDetailsConfigModel model = base.GetModelFromConfig(config, guiService);
            // If no user has the ID "admin", the admin fields keep whatever the base model holds.
            UserConfig adminUser = this.userGuiService.Get("admin");
            if (adminUser != null)
            {
                model.AdminFirstName = adminUser.ContactDetails.FirstName;
                model.AdminLastName = adminUser.ContactDetails.LastName;
                model.AdminEmail = adminUser.ContactDetails.BusinessEmail;
            }
            // Groups country codes by country and keeps one name per group, which gives distinct
            // names. For example, entries for Spain, Austria and Spain give Austria and Spain
            // after the sort below.
            List<string> countryCodeString =
                this.countryCodeService.GetCountryCodes().GroupBy(p => p.Country).Select(p => p.First()).Select(
                    c => c.Country).ToList();

            model.Countrys.AddRange(countryCodeString);
            // Sorts with the default string comparer, so the combo box lists the countries
            // alphabetically.
            model.Countrys.Sort();
            return model;
        }

        protected override UserDetailsConfig GetConfigFromModel(UserDetailsConfigModel model,
                                                                UserDetailsConfig storedConfig,
                                                                FormCollection receivedData)
        {
            UserDetailsConfig result = base.GetConfigFromModel(model, storedConfig, receivedData);
            // The admin user is updated here, separately from the returned details object. If no
            // "admin" user exists, the posted admin fields are dropped.
            UserConfig adminUser = this.userGuiService.Get("admin");
            if (adminUser != null)
            {
                adminUser.ContactDetails.FirstName = model.AdminFirstName;
                adminUser.ContactDetails.LastName = model.AdminLastName;
                adminUser.ContactDetails.BusinessEmail = model.AdminEmail;
                this.userGuiService.Modify(adminUser);
            }
            return result;
        }
        private ICountryCodeService countryCodeService;
        private IUserGUIService userGuiService;

        #endregion
    }
}
