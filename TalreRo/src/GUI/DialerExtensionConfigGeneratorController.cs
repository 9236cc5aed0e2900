/*
 * Maps between stored dialer configs and the dialer form model for the web GUI. Loading a config
 * fills the model's list of selectable PBX extensions with labels built from extension and user
 * data fetched over WCF. Saving turns the submitted comma-separated member fields into agent
 * lists, picks or generates the GartaTor script from the chosen behaviour and resolves the audio
 * file path. Custom scripts are also checked by the dialer GUI service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using TalreRo.Config;
using VeltaBex.GUI;
using VeltaBex.GUI.ConfigGenerator;
using VeltaBex.GUI.Extension;
using VeltaBex.GUI.User;
using EltaTor;
using EltaTor.ConfigGenerator;

namespace TalreRo.GUI
{
    [ControllerExport(ControllerName)]
    class DialerExtensionConfigGeneratorController : BaseExtensionConfigGeneratorController<DialerConfig, DialerConfigModel, IDialerGUIService>
    {
        public const string ControllerName = "DialerExtensionConfigGenerator";

        private IPBXGUIService _pbxguiService;
        private IUserGUIService _userGUIService;

        public DialerExtensionConfigGeneratorController()
        {
            // Both clients are created once per controller instance and used only while building
            // the model.
            _pbxguiService = CreateWCFService<IPBXGUIService>();
            _userGUIService = CreateWCFService<IUserGUIService>();
        }
        #region Overrides of BaseExtensionConfigGeneratorController<DialerConfig,DialerConfigModel,IDialerGUIService>

        public override string GetDetailsControllerName
        {
            get { return DialerExtensionDetailsController.ControllerName; }
        }

        protected override DialerConfigModel GetModelFromConfig(DialerConfig config, IDialerGUIService guiService)
        {
            var model = base.GetModelFromConfig(config, guiService);
            
            // A 0 from the config is shown as 5 simultaneous calls.
            if (model.MaxSimultaneousCalls == 0)
            {
                model.MaxSimultaneousCalls = 5;
            }
            
            // Every plain extension except this dialer itself can be chosen as a member.
            var availableExtensions =
                _pbxguiService.GetExtensionsByType(ExtensionType.Extension).Where(item => item.Id != model.ID);

            foreach (var extension in availableExtensions)
            {
                // Labels look like '1001 - SIP extension (full name)' when the SIP extension has a
                // user with a full name, else '1001 - SIP extension'; Add throws if two extensions
                // share an ID.
                if (extension.DisplayType == "SIP extension" && !string.IsNullOrEmpty(extension.UserID))
                {
                    var user = _userGUIService.Get(extension.UserID);
                    if (user != null && !string.IsNullOrEmpty(user.ContactDetails.FullName))
                    {
                        model.AvailableMembers.Add(extension.Id, string.Format("{0} - {1} ({2})", extension.Id, extension.DisplayType, user.ContactDetails.FullName));
                    }
                    else
                    {
                        model.AvailableMembers.Add(extension.Id, string.Format("{0} - {1}", extension.Id, extension.DisplayType));
                    }
                }
                else
                {
                    model.AvailableMembers.Add(extension.Id, string.Format("{0} - {1}", extension.Id, extension.DisplayType));
                }
            }

            // Rebuilt ordered by key as strings, so '1000' comes before '200'.
            model.AvailableMembers = model.AvailableMembers.OrderBy(entry => entry.Key).ToDictionary(pair => pair.Key, pair => pair.Value);

            // SelectedAgents also holds the custom numbers saved below, so they appear among
            // Members too.
            if (config.SelectedAgents.Count != 0)
            {
                model.Members.AddRange(config.SelectedAgents);
            }

            return model;
        }

        protected override DialerConfig GetConfigFromModel(DialerConfigModel model, DialerConfig storedConfig, FormCollection receivedData)
        {
            var newConfig = base.GetConfigFromModel(model, storedConfig, receivedData);

            // Members arrive as one comma-separated field, so '1001,1002' adds two agents; entries
            // are appended to whatever SelectedAgents the base mapping returned.
            if (!string.IsNullOrEmpty(receivedData["Members"]))
            {
                newConfig.SelectedAgents.AddRange(receivedData["Members"].Split(',').ToList());
            }

            if (!string.IsNullOrEmpty(receivedData["CustomMembers"]))
            {
                // SelectedAgents ends up as the members followed by the custom numbers, while
                // CustomAgents keeps the custom ones apart.
                var customAgents = receivedData["CustomMembers"].Split(',').ToList();
                newConfig.SelectedAgents.AddRange(customAgents);
                newConfig.CustomAgents.AddRange(customAgents);
            }

            // Behaviours not named here keep the script the base mapping produced.
            switch (newConfig.DialerBehaviour)
            {
                // Only custom GartaTor keeps the script from the form; the other choices overwrite it
                // with a fixed template, and $[EXT] or $[AUD] are placeholders in that template.
                case DialerBehaviour.CustomGartator:
                    newConfig.GartatorScript = model.GartatorScript;
                    break;
                case DialerBehaviour.TransferToExtension:
                    newConfig.GartatorScript = "<GartaTor><Call dialed=\"$phonenumber\"><BlindTransfer>$[EXT]</BlindTransfer></Call></GartaTor>";
                    break;
                case DialerBehaviour.PlayAudio:
                    newConfig.GartatorScript = "<GartaTor><Call dialed=\"$phonenumber\"><Play>$[AUD]</Play></Call></GartaTor>";
                    break;
            }

            // Any script that mentions $agent or $Agent becomes CustomGartatorWithAgent, even after it
            // was chosen as CustomGartator. Other capitalizations are not matched.
            if (newConfig.GartatorScript != null
                && (newConfig.GartatorScript.Contains("$agent") || newConfig.GartatorScript.Contains("$Agent")))
            {
                newConfig.DialerBehaviour = DialerBehaviour.CustomGartatorWithAgent;
            }


            // An empty audio field keeps the stored file; otherwise a non-empty model path is
            // turned into a physical path with UploadUtility, and with no model path the value
            // stays as the base mapping set it.
            if (string.IsNullOrEmpty(newConfig.SelectedAudioFile)
                && storedConfig != null
                && !string.IsNullOrEmpty(storedConfig.SelectedAudioFile))
            {
                newConfig.SelectedAudioFile = storedConfig.SelectedAudioFile;
            }
            else if (!string.IsNullOrEmpty(model.SelectedAudioFile))
            {
                newConfig.SelectedAudioFile = UploadUtility.GetPhysicalPath(model.SelectedAudioFile);
            }

            return newConfig;
        }

        protected override List<ValidationResult> GetAdditionalValidationResults(DialerConfig config, DialerConfig storedConfig, IDialerGUIService guiService, DialerConfigModel model)
        {
            // An empty list means no additional errors; the entry below is tied to the
            // GartatorScript field.
            var validationResults = new List<ValidationResult>();

            // The script is sent to the service for validation only for CustomGartator; the generated
            // templates and CustomGartatorWithAgent scripts are not checked.
            if (config.DialerBehaviour == DialerBehaviour.CustomGartator)
            {
                if (!guiService.IsGartatorValid(config.GartatorScript))
                {
                    validationResults.Add(new ValidationResult("GartatorScript", "The given GartaTor is not valid"));
                }
            }

            return validationResults;
        }

        #endregion
    }
}
