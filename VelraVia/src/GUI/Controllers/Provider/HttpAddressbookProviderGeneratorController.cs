/*
 * Maps an HTTP addressbook provider's stored ProviderConfig to the edit form model and back.
 * GetModelFromConfig reads five keyed parameters (authenticationmode, methodtype, url, username,
 * password) into the model. GetConfigFromModel takes the config built by the base class, gives a
 * new provider a Guid ID, forces its type to HTTP and writes the same five keys back. The two enum
 * values round-trip as names: ToString on save, Enum.Parse on load. Both cancel and save return to
 * the providers submenu of the Addressbook page.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using VelraVia.Config.Providers;
using VelraVia.GUI.Models;
using VelraVia.GUI.Service;
using VeltaBex.Addressbook;
using VeltaBex.GUI;
using VeltaBex.GUI.ConfigGenerator;
using GarmeNia.Http;
using EltaTor;

namespace VelraVia.GUI.Controllers.Provider
{
    /// <summary>
    /// Exported under the Name constant, so that string is the controller name used to reach this
    /// form.
    /// </summary>
    [ControllerExport(Name)]
    class HttpAddressbookProviderGeneratorController : BaseEntityConfigGeneratorController<ProviderConfig, HttpAddressbookConfigGeneratorModel, IProviderEntityConfigGUIService>
    {
        #region Fields

        public const string Name = "HttpAddressbookProviderGenerator";

        #endregion

        #region Implementation of IEntityConfigGeneratorController

        /// <summary>
        /// Names the same Addressbook controller that both redirect URLs below point at.
        /// </summary>
        public override string GetDetailsControllerName
        {
            get { return "Addressbook"; }
        }

        public override string CancelRedirectUrl
        {
            get { return "/Addressbook/Index?subMenu=Providers"; }
        }

        /// <summary>
        /// Saving lands on the same providers submenu as cancelling, so changing CancelRedirectUrl
        /// moves both.
        /// </summary>
        public override string PostRedirectUrl
        {
            get { return CancelRedirectUrl; }
        }

        /// <summary>
        /// Missing parameters fall back to Basic authentication, Get method and empty strings.
        /// Enum.Parse throws if a stored value does not match an enum name.
        /// </summary>
        protected override HttpAddressbookConfigGeneratorModel GetModelFromConfig(ProviderConfig config, IProviderEntityConfigGUIService guiService)
        {
            var result = base.GetModelFromConfig(config, guiService);

            // The stored text comes from ToString in GetConfigFromModel, which yields the exact
            // enum name that this case-sensitive Enum.Parse overload expects.
            result.AuthenticationType = (config.Parameters.Contains("authenticationmode"))
                                            ? (HttpAuthenticationType)Enum.Parse(typeof(HttpAuthenticationType),
                                                                                 config.Parameters.Get("authenticationmode").Value)
                                            : HttpAuthenticationType.Basic;
            result.MethodType = config.Parameters.Contains("methodtype")
                                    ? (HttpMethodType)Enum.Parse(typeof(HttpMethodType), config.Parameters.Get("methodtype").Value)
                                    : HttpMethodType.GET;

            result.Url = config.Parameters.Contains("url") ? config.Parameters.Get("url").Value : string.Empty;
            result.Username = config.Parameters.Contains("username") ? config.Parameters.Get("username").Value : string.Empty;
            result.Password = config.Parameters.Contains("password") ? config.Parameters.Get("password").Value : string.Empty;

            return result;
        }

        protected override ProviderConfig GetConfigFromModel(HttpAddressbookConfigGeneratorModel model, ProviderConfig storedConfig, FormCollection receivedData)
        {
            var result = base.GetConfigFromModel(model, storedConfig, receivedData);

            // A new provider has no ID yet and gets a fresh Guid; an existing one keeps its ID.
            if (string.IsNullOrEmpty(result.ID))
                result.ID = Guid.NewGuid().ToString();

            // Set after the base call, so the saved type is HTTP whatever the base config held.
            result.Type = AddressbookProviderType.HTTP;

            // Each key is updated in place when present and added otherwise, so re-saving never
            // duplicates a parameter.
            if (result.Parameters.Contains("authenticationmode"))
                result.Parameters.Get("authenticationmode").Value = model.AuthenticationType.ToString();
            else
                result.Parameters.Add(new ConnectionParameter("authenticationmode", model.AuthenticationType.ToString()));

            // Key names here must match those read in GetModelFromConfig; a mismatch would leave
            // the form showing its defaults after a reload.
            if (result.Parameters.Contains("methodtype"))
                result.Parameters.Get("methodtype").Value = model.MethodType.ToString();
            else
                result.Parameters.Add(new ConnectionParameter("methodtype", model.MethodType.ToString()));

            if (result.Parameters.Contains("url"))
                result.Parameters.Get("url").Value = model.Url;
            else
                result.Parameters.Add(new ConnectionParameter("url", model.Url));

            if (result.Parameters.Contains("username"))
                result.Parameters.Get("username").Value = model.Username;
            else
                result.Parameters.Add(new ConnectionParameter("username", model.Username));

            // The model value is written as given, so an empty password field replaces a stored
            // password with an empty string.
            if (result.Parameters.Contains("password"))
                result.Parameters.Get("password").Value = model.Password;
            else
                result.Parameters.Add(new ConnectionParameter("password", model.Password));

            return result;
        }

        #endregion
    }
}
