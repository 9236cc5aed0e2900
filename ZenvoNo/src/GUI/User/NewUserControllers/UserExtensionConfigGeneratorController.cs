/*
 * Adapts the shared extension wizard controller to users, with overrides that supply the route
 * names, the redirect target and Username as the ID property. Turning a model into a config adds
 * contact details, the chosen access profile and the stored device list. Turning a config into a
 * model fills the profile choices from the ACL service. Validation adds a reserved phone number
 * check.
 */
using VeltaBex.Config.ACL;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using VeltaBex;
using VeltaBex.Addressbook;
using VeltaBex.Config.Addressbook;
using VeltaBex.GUI.ConfigGenerator;
using VeltaBex.GUI.User;
using ZenvoNo.GUI.User.Models;
using EltaTor;
using EltaTor.ConfigGenerator;

namespace ZenvoNo.GUI.User.NewUserControllers
{
    /// <summary>
    /// Controller class for the configuration generator page.
    /// This class generates the wizard's steps and processes the data
    /// the user entered into the UI elements.
    /// </summary>
    [ControllerExport(Name)]
    internal class UserExtensionConfigGeneratorController : BaseExtensionConfigGeneratorController<UserConfig, UserConfigModel, IUserGUIService>
    {
        public const string Name = "UserConfigGenerator";

        public override string PostRedirectUrl
        {
            get { return "/UserDetails/DetailsIndex"; }
        }

        public override string IDPropertyName
        {
            get { return "Username"; }
        }

        public override string GetDetailsControllerName
        {
            get { return "UserDetails"; }
        }

        public override string GetGridControllerName
        {
            get { return "UserGrid"; }
        }

        /// <summary>
        /// The access profile is chosen in this order: the first key of model.AccessProfileIds,
        /// then the AccessProfileIds form field, then AccessProfileId. An empty dictionary yields a
        /// default pair with a null Key, so the form fields are tried next. If all of them are
        /// empty, the value from the base conversion stays.
        /// </summary>
        protected override UserConfig GetConfigFromModel(UserConfigModel model, UserConfig storedConfig, FormCollection receivedData)
        {
            UserConfig config = base.GetConfigFromModel(model, storedConfig, receivedData);
            config.ContactDetails = receivedData.GetAddressbookEntry();

            var acl = model.AccessProfileIds.FirstOrDefault();
            if (acl.Key != null)
            {
                config.AccessProfileId = acl.Key;
            }
            else if (!string.IsNullOrEmpty(receivedData["AccessProfileIds"]))
            {
                config.AccessProfileId = receivedData["AccessProfileIds"];
            }
            else if (!string.IsNullOrEmpty(receivedData["AccessProfileId"]))
            {
                config.AccessProfileId = receivedData["AccessProfileId"];
            }

            // A non-empty stored device list replaces what the base conversion produced, so saving
            // an edit keeps the user's devices.
            if (storedConfig != null && storedConfig.Devices.Count != 0)
            {
                config.Devices = storedConfig.Devices;
            }
            return config;
        }

        protected override UserConfigModel GetModelFromConfig(UserConfig config, IUserGUIService guiService)
        {
            var model = base.GetModelFromConfig(config, guiService);
            model.UserContactDetails = config.ContactDetails;

            // Profiles are fetched on every call and keyed by ID. Dictionary.Add throws if the
            // model already holds that ID or if the service returns it twice.
            var aclService = CreateWCFService<IACLService>();
            var aclItems = aclService.GetAllConfig();
            foreach (var item in aclItems)
            {
                model.AccessProfileIds.Add(item.ID, item.ProfileName);
            }

            // When no profile is set, the fixed ID "008" is used as the default.
            if (string.IsNullOrEmpty(model.AccessProfileId))
            {
                model.AccessProfileId = "008";
            }

            return model;
        }

        protected override List<ValidationResult> GetAdditionalValidationResults(UserConfig config, UserConfig storedConfig, IUserGUIService guiService, UserConfigModel model)
        {
            var validationResults = new List<ValidationResult>();
            var commonValidators = base.GetAdditionalValidationResults(config, storedConfig, guiService, model);
            if (commonValidators != null)
            {
                validationResults.AddRange(commonValidators);
            }
            // && binds tighter than ||, so the error is added for a new user or for an edit whose
            // number changed. An existing user who keeps the reserved number they already hold
            // passes.
            if (guiService.IsReservedPhoneNumber(config.PhoneNumber))
            {
                if (storedConfig != null && config.PhoneNumber != storedConfig.PhoneNumber ||
                    storedConfig == null)
                {
                    validationResults.Add(new ValidationResult("PhoneNumber", "This ID has already been taken."));
                }
            }
            return validationResults;
        }

        /// <summary>
        /// The GUI service decides which usernames are reserved.
        /// </summary>
        protected override bool IsReservedId(string id)
        {
            return GUIService.IsReservedUser(id);
        }
    }
}
