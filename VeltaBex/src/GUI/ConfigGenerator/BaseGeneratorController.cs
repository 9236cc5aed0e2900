using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Web.Mvc;
using EltaTor;
using EltaTor.ConfigGenerator;
using EltaTor.ConfigGenerator.Extensions;
using System.Reflection;
using EltaTor.ConfigGenerator.Attributes;
using GarmeNia.Encryption;

namespace VeltaBex.GUI.ConfigGenerator
{
    /// <summary>
    /// Basic controller class that deals with generating the configurator forms
    /// for <see cref="VeltaBex.Config.BaseExtensionConfig"/> derived classes.
    /// </summary>
    /// <typeparam name="TConfig">The type of the PBX config to handle.</typeparam>
    /// <typeparam name="TModel">The type of the configurior model of the specified PBX config.</typeparam>
    /// <typeparam name="TGUIService">The type of the PBX's WCF GUI service.</typeparam>
    public abstract class BaseGeneratorController<TConfig, TModel, TGUIService> : IECompatibleJsonController
        where TConfig : class
        where TModel : class, IConfigModel
        where TGUIService : class
    {
        /// <summary>
        /// Specifies wether or not the created item should be stored on the server
        /// after the edit/create form is received.
        /// Should be set in the Index method.
        /// </summary>
        protected bool InstallNew;
        /// <summary>
        /// The specific WCF GUI service that provides connectivity with the server.
        /// </summary>
        protected TGUIService GUIService;
        /// <summary>
        /// The general GUI service provided for all configurators.
        /// </summary>
        protected IPBXGUIService PbxguiService;

        /// <summary>
        /// Gets the name of the controller that handles the details of configs for edit.
        /// E.g. for extensions its value is "Extension".
        /// </summary>
        public abstract string GetDetailsControllerName { get; }

        /// <summary>
        /// Gets the URL the browser is redirected to in case of cancel.
        /// </summary>
        public virtual string CancelRedirectUrl
        {
            // A new item with a grid controller cancels back to that grid. An existing item, or a
            // type without a grid, returns to its details page.
            get
            {
                string gridControllerName = this.GetGridControllerName;
                return (InstallNew && gridControllerName != null) ? ("/" + gridControllerName + "/Index") : "/" + GetDetailsControllerName + "/DetailsIndex";
            }
        }
        /// <summary>
        /// Gets the URL the browser is redirected to after the form data is saved.
        /// </summary>
        public virtual string PostRedirectUrl
        {
            // After saving, a new item leads to a fresh create form, while an edit returns to the
            // details page.
            get { return "/" + GetDetailsControllerName + (InstallNew ? "/CreateNew" : "/DetailsIndex"); }
        }
        /// <summary>
        /// Gets the name of the control used to display the grid of config items.
        /// Should return null if no grid is needed to display.
        /// </summary>
        public virtual string GetGridControllerName
        {
            get { return null; }
        }

        /// <summary>
        /// Initializes a new base instance.
        /// </summary>
        protected BaseGeneratorController()
        {
            // Both services are created per controller instance, so each request opens its own WCF
            // channels.
            this.GUIService = this.CreateWCFService<TGUIService>();
            this.PbxguiService = this.CreateWCFService<IPBXGUIService>();
        }

        /// <summary>
        /// Generates an edit/create form based on the properties of the model passed.
        /// </summary>
        /// <param name="model">The model to generate the form from.</param>
        /// <returns>A view result containing the HTML of the generated form.</returns>
        public ActionResult GenerateConfigForm(TModel model)
        {
            // Removed before adding because Add throws on an existing key when the same route data
            // is reused.
            if (RouteData.Values.ContainsKey("CancelRedirectURL"))
                RouteData.Values.Remove("CancelRedirectURL");
            RouteData.Values.Add("CancelRedirectURL", CancelRedirectUrl);
            return View("/Views/ConfigGenerator/Index.cshtml", model);
        }
        
        /// <summary>
        /// Creates a result that notifies a successful call from the AJAX request used
        /// to send receive the edit/create form data.
        /// </summary>
        /// <param name="id">The id of the item.</param>
        /// <returns>A result containing data that specify a successful result.</returns>
        protected JsonResult ResultSuccessful(string id = null)
        {
            return Json(new { ID = id, RedirectUrl = PostRedirectUrl });
        }
        /// <summary>
        /// Creates a result that notifies a failed call from the AJAX request used
        /// to send receive the edit/create form data.
        /// </summary>
        /// <param name="validationResults">The list of results that specify a failed call.</param>
        /// <returns>A result containing data that specify a failed result.</returns>
        protected JsonResult ResultFailed(List<ValidationResult> validationResults)
        {
            return Json(new { ValidationResults = validationResults });
        }
        /// <summary>
        /// Creates a result that yields further actions caused by running a native JavaScript code.
        /// </summary>
        /// <param name="javaScriptSource">The JavaScript source code to evaluate.</param>
        /// <returns>A result containing data that specify a yielding result.</returns>
        protected JsonResult ResultYieldedAdditionalActions(string javaScriptSource)
        {
            return Json(new { AdditionalActions = javaScriptSource });
        }

        /// <summary>
        /// Maps the model's values back to the original item object.
        /// </summary>
        /// <param name="model">The model of the plugin.</param>
        /// <param name="storedConfig">The original stored config of the plugin.</param>
        /// <param name="receivedData">The received form data from the client-side.</param>
        /// <returns>The mapped config object.</returns>
        protected virtual TConfig GetConfigFromModel(TModel model, TConfig storedConfig, FormCollection receivedData)
        {
            // Properties are copied by matching name only. Model properties with no same-named
            // config property, or with a null value, are left at the new instance's defaults;
            // storedConfig is not used here.
            Type T1 = typeof(TConfig);
            Type T2 = typeof(TModel);
            TConfig target = Activator.CreateInstance<TConfig>();
            if (model != null)
            {
                foreach (PropertyInfo modelProp in T2.GetProperties())
                {
                    PropertyInfo targetProp = T1.GetProperty(modelProp.Name);
                    object modelPropValue = modelProp.GetValue(model, null);
                    if (targetProp != null && modelPropValue != null)
                    {
                        try
                        {
                            // Encrypted properties reach the form as ciphertext and are decrypted
                            // back here. GetModelFromConfig encrypts them, so both directions must
                            // treat the same properties.
                            EncryptAttribute encryptAttribute = targetProp.GetCustomAttribute<EncryptAttribute>();
                            if (encryptAttribute != null)
                            {
                                modelPropValue = SymmetricEncryptor.Decrypt((string)modelPropValue);
                            }
                            // Any conversion or decryption failure is swallowed, leaving that
                            // single property at its default instead of failing the whole save.
                            targetProp.SetValue(target, Convert.ChangeType(modelPropValue,
                                                                           targetProp.PropertyType), null);
                        }
                        catch
                        {
                            // The "Configure SIP line" config has a special property "AuthName" that has different type
                            // in the model and in the config, so the line above will probably throw an exception,
                            // therefore, the exception is handled.
                        }
                    }
                }
            }
            return target;
        }
        /// <summary>
        /// Maps the config's values to a new configurator model.
        /// </summary>
        /// <param name="config">The original stored config of the plugin.</param>
        /// <param name="guiService">The service used to talk with the PBX.</param>
        /// <returns>The mapped model.</returns>
        protected virtual TModel GetModelFromConfig(TConfig config, TGUIService guiService)
        {
            Type T1 = typeof(TConfig);
            Type T2 = typeof(TModel);
            // This mirrors GetConfigFromModel: same name matching, skipping of nulls, and
            // per-property swallowing of failures.
            TModel target = Activator.CreateInstance<TModel>();
            if (config != null)
            {
                foreach (PropertyInfo configProp in T1.GetProperties())
                {
                    PropertyInfo modelProp = T2.GetProperty(configProp.Name);
                    object configPropValue = configProp.GetValue(config, null);
                    if (modelProp != null && configPropValue != null)
                    {
                        try
                        {
                            EncryptAttribute encryptAttribute = configProp.GetCustomAttribute<EncryptAttribute>();
                            // Encrypted before it is put in the model, so the plain value is not
                            // rendered into the form.
                            if (encryptAttribute != null)
								configPropValue = SymmetricEncryptor.Encrypt((string)configPropValue);
                            modelProp.SetValue(target, Convert.ChangeType(configPropValue,
                                                                          modelProp.PropertyType), null);
                        }
                        catch
                        {
                            // The "Configure SIP line" config has a special property "AuthName" that has different type
                            // in the model and in the config, so the line above will probably throw an exception,
                            // therefore, the exception is handled.
                        }
                    }
                }
            }
            return target;
        }

        /// <summary>
        /// Validates the received model by its data annotation attributes ([Required], [Range], [RegularExpression],
        /// [StringLength], ...), one result for each failing check. ScaffoldColumn properties are the form's helper
        /// fields and [Html(Disabled)] ones are enabled by their page's script: custom views draw them and their
        /// controllers check them.
        /// </summary>
        /// <param name="model">The model built from the received form data.</param>
        /// <param name="additionalValidationResults">The results of the additional checks, added after them; may be null.</param>
        /// <param name="bindingErrors">The fields the form data could not be bound to (a word in a number field), put first; their
        /// model checks are left out, as those would read the default in place of the posted value.</param>
        /// <returns>The validation results, empty if the model is valid.</returns>
        protected List<ValidationResult> GetValidationResults(TModel model, List<ValidationResult> additionalValidationResults, List<ValidationResult> bindingErrors = null)
        {
            bindingErrors = bindingErrors ?? new List<ValidationResult>();
            var results = new List<System.ComponentModel.DataAnnotations.ValidationResult>();
            foreach (PropertyInfo property in typeof(TModel).GetProperties().Where(p => p.GetCustomAttribute<System.ComponentModel.DataAnnotations.ScaffoldColumnAttribute>() == null
                && (p.GetCustomAttribute<HtmlAttribute>() == null || p.GetCustomAttribute<HtmlAttribute>().Disabled == null) && !bindingErrors.Any(e => e.PropertyName == p.Name)))
            {
                System.ComponentModel.DataAnnotations.Validator.TryValidateProperty(property.GetValue(model, null),
                    new System.ComponentModel.DataAnnotations.ValidationContext(model, null, null) { MemberName = property.Name }, results);
            }
            return bindingErrors.Concat(results.Select(result => new ValidationResult(result.MemberNames.FirstOrDefault(), result.ErrorMessage)))
                .Concat(additionalValidationResults ?? new List<ValidationResult>()).ToList();
        }

        /// <summary>
        /// Gets an additional validation result that should be added to the results that comes from data annotation validation.
        /// </summary>
        /// <param name="model">The model of the plugin that should be validated.</param>
        /// <param name="config">The new plugin config.</param>
        /// <param name="storedConfig">The config that is currently stored in the PBX config database.</param>
        /// <param name="guiService">The service used to talk with the PBX.</param>
        /// <returns>A validation result instance based on the results of additional validation checking.</returns>
        protected virtual List<ValidationResult> GetAdditionalValidationResults(TConfig config, TConfig storedConfig,
            TGUIService guiService, TModel model)
        {
            // Null means no extra checks. Receive treats null and an empty list the same way.
            return null;
        }
        /// <summary>
        /// Gets the additional acions that the user interface should show as a next step while working with a configurator
        /// form after submitting the form and succeeding its validation.
        /// E.g. after modifying a messaging handler and opening the logs settings, the javascript source is returned from
        /// this method to the UI so then the actoin will be performed per the JS source, in this case: opening an other
        /// instance of the same plugin type by navigating to its configurator page.
        /// </summary>
        /// <param name="config">The new plugin config.</param>
        /// <param name="storedConfig">The config that is currently stored in the PBX config database.</param>
        /// <param name="guiService">The service used to talk with the PBX.</param>
        /// <param name="model">The model of the plugin that should be validated.</param>
        /// <returns>The additional actions as a JavaScript source.</returns>
        protected virtual string GetAdditionalActions(TConfig config, TConfig storedConfig,
            TGUIService guiService, TModel model)
        {
            // Null or empty means no additional action, and Receive then returns a plain success
            // result.
            return null;
        }
    }
}
