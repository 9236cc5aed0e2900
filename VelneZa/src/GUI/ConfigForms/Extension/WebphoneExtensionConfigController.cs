/*
 * Adapts the generic extension config form for webphone extensions. When it builds the form model,
 * it adds the accounts from the user service as choices. When it reads the form back, it drops a
 * user ID that no longer matches a stored user.
 */
using VeltaBex.GUI.ConfigGenerator;
using System.ComponentModel.Composition;
using VeltaBex.Config.WebphoneExtension;
using System.Linq;
using System.Web.Mvc;
using EltaTor;
using VeltaBex.GUI.User;
using VeltaBex.GUI;
using VeltaBex.GUI.Abstract;

namespace VelneZa.GUI.ConfigForms.Extension
{
    [ControllerExport(Name)]
    class WebphoneExtensionConfigController : BaseExtensionConfigGeneratorController<WebphoneExtensionConfig, WebhponeExtensionConfigGeneratorModel, IExtensionGUIService<WebphoneExtensionConfig>>
    {
        public const string Name = "WebphoneExtensionConfig";

        protected override WebhponeExtensionConfigGeneratorModel GetModelFromConfig(WebphoneExtensionConfig config, IExtensionGUIService<WebphoneExtensionConfig> guiService)
        {
            var model = base.GetModelFromConfig(config, guiService);
            var userGuiService = CreateWCFService<IUserGUIService>();
            // "None" is the first entry in UserIDs, ahead of every real username.
            model.UserIDs.Add("None");
            foreach (UserConfig user in userGuiService.GetAllConfig())
            {
                model.AvailableUsers.Add(user.Username, user.ContactDetails.FullName);
                model.UserIDs.Add(user.Username);
            }
            // Reassigns a dictionary built from the entries sorted by username key; UserIDs is not
            // sorted and keeps the order the service returned.
            model.AvailableUsers = model.AvailableUsers.OrderBy(user => user.Key).ToDictionary(user => user.Key, user => user.Value);
            return model;
        }

        protected override WebphoneExtensionConfig GetConfigFromModel(WebhponeExtensionConfigGeneratorModel model, WebphoneExtensionConfig storedConfig, FormCollection receivedData)
        {
            var config = base.GetConfigFromModel(model, storedConfig, receivedData);
            // A null or empty UserID skips the lookup; a nonempty one that the user service cannot
            // find is set to null in the returned config.
            if (!string.IsNullOrEmpty(config.UserID))
            {
                var userGuiService = CreateWCFService<IUserGUIService>();
                if (userGuiService.Get(config.UserID) == null)
                    config.UserID = null;
            }
            return config;
        }

        public override string GetDetailsControllerName
        {
            get { return "WebphoneExtension"; }
        }
    }
}
