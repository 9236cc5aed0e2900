/*
 * Converts between stored SIP extension configs and the edit form model, leaving field mapping to
 * the base generator. Loading gives a not-yet-stored extension a generated password and fills the
 * user pickers from the user service. Saving drops a user link that names an unknown user.
 */
using System.Linq;
using System.ComponentModel.Composition;
using EltaTor;
using VeltaBex.Config.SIP;
using VeltaBex.GUI.ConfigGenerator;
using VeltaBex.GUI.User;
using VeltaBex.Helpers;

namespace ZenvoNo.GUI.SIPExtension
{
    [ControllerExport("SIPExtensionConfigGenerator")]
    internal class SIPExtensionExtensionConfigGeneratorController : BaseExtensionConfigGeneratorController<SIPExtensionInfo, SIPExtensionConfigModel, ISIPExtensionGUIService>
    {
        public const string Name = "SIPExtensionConfigGenerator";

        public override string GetDetailsControllerName
        {
            get { return SIPExtensionDetailsController.ControllerName; }
        }
        protected override SIPExtensionConfigModel GetModelFromConfig(SIPExtensionInfo config, ISIPExtensionGUIService guiService)
        {
            SIPExtensionConfigModel resultModel = base.GetModelFromConfig(config, guiService);

            // A random 8-character password is generated only for an id with no stored extension
            // and an empty password. Editing an existing account therefore never replaces its
            // password here.
            SIPExtensionInfo stored = guiService.Get(resultModel.ID);
            if(stored == null && string.IsNullOrEmpty(resultModel.Password))
            {
                resultModel.Password = RandomStringGenerator.Generate(8);
            }

            IUserGUIService userService = base.CreateWCFService<IUserGUIService>();
            // "None" is the first choice in the combobox; usernames follow in the order the user
            // service returns them.
            resultModel.UserIDs.Add("None");

            foreach (UserConfig user in userService.GetAllConfig())
            {
                // Dictionary.Add throws if a username repeats.
                resultModel.AvailableUsers.Add(user.Username, user.ContactDetails.FullName);
                resultModel.UserIDs.Add(user.Username);
            }
            // Rebuilt in username order for display. UserIDs keeps the unsorted order.
            resultModel.AvailableUsers = resultModel.AvailableUsers.OrderBy(user => user.Key).ToDictionary(user => user.Key, user => user.Value);

            return resultModel;
        }
        protected override SIPExtensionInfo GetConfigFromModel(SIPExtensionConfigModel model, SIPExtensionInfo storedConfig, System.Web.Mvc.FormCollection receivedData)
        {
            SIPExtensionInfo resultConfig = base.GetConfigFromModel(model, storedConfig, receivedData);

            // A UserID that the user service cannot return is cleared to null before the config is
            // handed back, so the config built here does not keep a link to a missing user.
            if (!string.IsNullOrEmpty(resultConfig.UserID))
            {
                IUserGUIService userService = base.CreateWCFService<IUserGUIService>();
                VeltaBex.GUI.User.UserConfig user = userService.Get(resultConfig.UserID);
                if (user == null)
                {
                    resultConfig.UserID = null;
                }
            }

            return resultConfig;
        }
    }
}
