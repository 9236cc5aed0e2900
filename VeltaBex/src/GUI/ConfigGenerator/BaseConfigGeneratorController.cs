/*
 * Base MVC controller for a settings form. Index loads the current settings, turns them into a
 * model headed with GetDisplayName, and renders the form. Receive binds posted form data to a
 * model and merges it with the old settings into a new config. It then gathers binding errors and
 * extra validation results and saves only when none remain.
 */
using VeltaBex.GUI.Abstract;
using EltaTor.ConfigGenerator;
using System.Collections.Generic;
using System.Web.Mvc;

namespace VeltaBex.GUI.ConfigGenerator
{
    public abstract class BaseConfigGeneratorController<TConfig, TModel, TGUIService> : BaseGeneratorController<TConfig, TModel, TGUIService>
        where TConfig : class
        where TModel : class, IConfigModel
        where TGUIService : class, IGUIService<TConfig>
    {
        public ActionResult Index()
        {
            TConfig config = GUIService.GetSettings();
            TModel model = GetModelFromConfig(config, GUIService);
            model.Header = new ConfigHeader(string.Format("Configure {0}", GetDisplayName));

            return GenerateConfigForm(model);
        }

        public JsonResult Receive(FormCollection receivedData)
        {
            var bindingErrors = new List<ValidationResult>();
            TModel receivedModel = ConfigReflector.GetObjectFromReceivedData<TModel>(receivedData, bindingErrors);
            var oldConfig = GUIService.GetSettings();
            TConfig newConfig = GetConfigFromModel(receivedModel, oldConfig, receivedData);

            List<ValidationResult> additionalValidationResults = GetValidationResults(receivedModel, GetAdditionalValidationResults(newConfig, oldConfig, GUIService, receivedModel), bindingErrors);
            string additionalActions = GetAdditionalActions(newConfig, oldConfig, GUIService, receivedModel);

            // A null result list also counts as success. After saving, non-empty additional
            // actions take precedence over the plain success result; on any validation result
            // nothing is saved.
            if (additionalValidationResults == null || additionalValidationResults.Count == 0)
            {
                GUIService.SaveSettings(newConfig);
                if (!string.IsNullOrEmpty(additionalActions))
                {
                    return ResultYieldedAdditionalActions(additionalActions);
                }
                return ResultSuccessful(null);
            }

            return ResultFailed(additionalValidationResults);
        }

        protected abstract string GetDisplayName { get; }
    }
}
