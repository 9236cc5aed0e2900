using System;
using System.Collections.Generic;
using System.Linq;
using EltaTor;
using EltaTor.ConfigGenerator;
using EltaTor.ConfigGenerator.Attributes;
using System.ServiceModel;
using System.Web.Mvc;
using VeltaBex.GUI.Abstract;
using System.Reflection;

namespace VeltaBex.GUI.ConfigGenerator
{
    /// <summary>
    /// Basic controller class that deals with generating the configurator forms
    /// for <see cref="VeltaBex.Config.BaseEntityConfig"/> derived classes.
    /// </summary>
    /// <typeparam name="TConfig">The type of the PBX config to handle.</typeparam>
    /// <typeparam name="TModel">The type of the configurior model of the specified PBX config.</typeparam>
    /// <typeparam name="TGUIService">The type of the PBX's WCF GUI service.</typeparam>
    public abstract class BaseEntityConfigGeneratorController<TConfig, TModel, TGUIService> : BaseGeneratorController<TConfig, TModel, TGUIService>
        where TConfig : class, VeltaBex.Config.IBaseEntityConfig
        where TModel : class, IConfigModel
        where TGUIService : class, IEntityConfigGUIService<TConfig>
    {
        /// <summary>
        /// Gets the property name of the item's unique ID used to distinguish it from other config items
        /// of the same type.
        /// E.g. for extensions it's "Number"
        /// </summary>
        public virtual string IDPropertyName
        {
            // Must name a string property on TModel, because GetIdFromProperty casts its value to
            // string.
            get { return "ID"; }
        }
        /// <summary>
        /// Gets the name of the configurable item's type.
        /// E.g. "extension", "outside line", "manual sip line"
        /// </summary>
        public virtual string DisplayName
        {
            get { return GUIService.GetDisplayName(); }
        }

        /// <summary>
        /// Processes an incoming GET request (firth context-from-uri) and sends back the generated configurator form.
        /// </summary>
        /// <param name="id">The item's ID.</param>
        /// <returns>An <see cref="ActionResult"/> instance containing the generated form.</returns>
        public ActionResult Index(string id)
        {
            // An empty or missing id means a new item is being installed. This sets InstallNew,
            // which then drives the header label and the redirect URLs.
            TConfig config;
            if (string.IsNullOrEmpty(id))
            {
                InstallNew = true;
                // If the skeleton cannot be fetched, a blank config built with the default
                // constructor is used instead.
                try { config = GUIService.GetSkeleton(); }
                catch { config = Activator.CreateInstance<TConfig>(); } // An exeption is thrown in case of different config format
            }
            else
            {
                config = GUIService.Get(id);
            }

            TModel m = GetModelFromConfig(config, GUIService);
            m.Header = new ConfigHeader(GetHeaderLabel(id), null);
            // The id is added only when routing has not already supplied it, since Add would throw
            // on a duplicate key.
            if (!RouteData.Values.ContainsKey("id"))
                RouteData.Values.Add("id", id);

            return GenerateConfigForm(m);
        }

        /// <summary>
        /// Processes an incoming POST request (url-encoded form data) and sends back a message using
        /// <see cref="BaseGeneratorController{TConfig,TModel,TGUIService}.ResultSuccessful"/>,
        /// <see cref="BaseGeneratorController{TConfig,TModel,TGUIService}.ResultFailed"/> or
        /// <see cref="BaseGeneratorController{TConfig,TModel,TGUIService}.ResultYieldedAdditionalActions"/>.
        /// </summary>
        /// <param name="receivedData">The received form data.</param>
        /// <returns>A <see cref="JsonResult"/> instance containing the message to send back to the client.</returns>
        [ValidateInput(false)]
        public JsonResult Receive(FormCollection receivedData)
        {
            // The id is read from the posted model, so a new item's id comes from the form field
            // named by IDPropertyName.
            var bindingErrors = new List<ValidationResult>();
            TModel m = ConfigReflector.GetObjectFromReceivedData<TModel>(receivedData, bindingErrors);
            string id = this.GetIdFromProperty(m);
            TConfig storedConfig = GUIService.Get(id);
            TConfig config = this.GetConfigFromModel(m, storedConfig, receivedData);
            this.ReceiveSetConfigDefaultValues(config, storedConfig);
            List<ValidationResult> additionalValidationResults = this.GetValidationResults(m, this.GetAdditionalValidationResults(config, storedConfig, GUIService, m), bindingErrors);
            // Additional actions are computed before validation, and also for submissions that
            // will fail. Only successful saves return them.
            string additionalActions = this.GetAdditionalActions(config, storedConfig, GUIService, m);

            // The client's "action" field decides whether to add or modify. Any value other than
            // "add" modifies.
            bool isAdding = receivedData["action"] == "add";
            if (isAdding)
            {
                // The subclass may return null, so a list is created before the reserved-id result
                // can be added to it.
                if (additionalValidationResults == null)
                {
                    additionalValidationResults = new List<ValidationResult>();
                }

                if (this.IsReservedId(id))
                {
                    additionalValidationResults.Add(new ValidationResult(IDPropertyName,
                        "This ID has already been taken."));
                }
            }

            // Nothing is stored unless validation produced no results. Additional actions take
            // precedence over the plain success response.
            if (additionalValidationResults == null || additionalValidationResults.Count == 0)
            {
                if (isAdding)
                {
                    GUIService.Add(config);
                }
                else
                {
                    GUIService.Modify(config);
                }

                if (!string.IsNullOrEmpty(additionalActions))
                {
                    return this.ResultYieldedAdditionalActions(additionalActions);
                }

                return this.ResultSuccessful(id);
            }
            else
            {
                return this.ResultFailed(additionalValidationResults);
            }
        }

        /// <summary>
        /// Sets the additional default values of config object from the received data in the receiver method <see cref="Receive"/>.
        /// This method is needed in case there are important parameters that are not part of the configutor form.
        /// </summary>
        /// <param name="config">The newly created extension object.</param>
        /// <param name="storedConfig">The already existing extension object.</param>
        protected virtual void ReceiveSetConfigDefaultValues(TConfig config, TConfig storedConfig)
        {
            return;
        }
        /// <summary>
        /// Gets a value indicating wether a specified ID is reserved in the PBX or not.
        /// </summary>
        /// <param name="id">The ID to check.</param>
        /// <returns>
        /// True if the item with the specified ID already exists in the config database.
        /// False otherwise.
        /// </returns>
        protected virtual bool IsReservedId(string id)
        {
            return false;
        }
        /// <summary>
        /// Gets the item id from the property dedicated to act as its id in the configurator model.
        /// </summary>
        /// <returns>The item id as a string.</returns>
        protected string GetIdFromProperty(TModel model)
        {
            // Throws if TModel has no property named IDPropertyName, or if that property is not a
            // string.
            return (string)typeof(TModel).GetProperty(IDPropertyName).GetValue(model, null);
        }
        /// <summary>
        /// Gets the header label shown at the top of the configurator form.
        /// </summary>
        /// <param name="id">The item's ID.</param>
        /// <returns>The header label.</returns>
        protected string GetHeaderLabel(string id = null)
        {
            // InstallNew must be set before this runs. Index sets it, and for new items the id is
            // left out of the label.
            return InstallNew
                ? string.Format("Install new {0}", this.DisplayName)
                : string.Format("Configure {0} {1}", this.DisplayName, id);
        }
    }
}
