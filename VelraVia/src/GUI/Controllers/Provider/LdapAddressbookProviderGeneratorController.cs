/*
 * Maps an LDAP addressbook provider's stored ProviderConfig to its edit form model and back.
 * GetModelFromConfig reads seven parameters (server, user, pass, mapping, schema, searchdn,
 * secure_auth) into the model. GetConfigFromModel takes the config built by the base class, gives
 * a new provider a Guid ID, sets its type to LDAP and appends the seven values. Both cancel and
 * save return to the providers submenu of the Addressbook page.
 */
using System;
using System.Web.Mvc;
using VelraVia.Config.Providers;
using VelraVia.GUI.Models;
using VelraVia.GUI.Service;
using VeltaBex.Addressbook;
using VeltaBex.GUI;
using VeltaBex.GUI.ConfigGenerator;
using EltaTor;

namespace VelraVia.GUI.Controllers.Provider
{
    /// <summary>
    /// Exported under the Name constant, which is the controller name used to reach this form.
    /// </summary>
    [ControllerExport(Name)]
    class LdapAddressbookProviderGeneratorController : 
        BaseEntityConfigGeneratorController<ProviderConfig, LdapAddressbookConfigGeneratorModel, IProviderEntityConfigGUIService>
    {
        #region Fields

        public const string Name = "LdapAddressbookProviderGenerator";

        #endregion

        #region Implementation of IEntityConfigGeneratorController

        public override string GetDetailsControllerName
        {
            get { return "Addressbook"; }
        }

        public override string CancelRedirectUrl
        {
            get { return "/Addressbook/Index?subMenu=Providers"; }
        }

        /// <summary>
        /// Reuses CancelRedirectUrl, so saving and cancelling lead to the same page.
        /// </summary>
        public override string PostRedirectUrl
        {
            get { return CancelRedirectUrl; }
        }

        /// <summary>
        /// Missing keys read as empty strings; secure_auth is false when absent, and bool.Parse
        /// throws on a stored value other than "True" or "False".
        /// </summary>
        protected override LdapAddressbookConfigGeneratorModel GetModelFromConfig(ProviderConfig config, IProviderEntityConfigGUIService guiService)
        {
            var result = base.GetModelFromConfig(config, guiService);

            result.LdapServer = config.Parameters.Contains("server") ? config.Parameters.Get("server").Value : string.Empty;
            result.UserDn = config.Parameters.Contains("user") ? config.Parameters.Get("user").Value : string.Empty;
            result.Password = config.Parameters.Contains("pass") ? config.Parameters.Get("pass").Value : string.Empty;
            result.PropertyMapping = config.Parameters.Contains("mapping") ? config.Parameters.Get("mapping").Value : string.Empty;
            result.SchemaClasses = config.Parameters.Contains("schema") ? config.Parameters.Get("schema").Value : string.Empty;
            result.SearchDn = config.Parameters.Contains("searchdn") ? config.Parameters.Get("searchdn").Value : string.Empty;
            // The && short-circuits, so bool.Parse runs only when the key exists; the stored text
            // comes from bool.ToString, which gives "True" or "False".
            result.SecureAuth = config.Parameters.Contains("secure_auth") && bool.Parse(config.Parameters.Get("secure_auth").Value);

            return result;
        }

        protected override ProviderConfig GetConfigFromModel(LdapAddressbookConfigGeneratorModel model, ProviderConfig storedConfig, FormCollection receivedData)
        {
            var providerConfig = base.GetConfigFromModel(model, storedConfig, receivedData);

            // An empty or null ID marks a new provider and gets a fresh Guid string; an existing
            // ID is kept.
            if (string.IsNullOrEmpty(providerConfig.ID))
                providerConfig.ID = Guid.NewGuid().ToString();

            // The type is forced to Ldap whatever the base config held.
            providerConfig.Type = AddressbookProviderType.LDAP;

            // Parameters are always added, never updated in place, unlike the Http and Sql
            // controllers.
            providerConfig.Parameters.Add(new ConnectionParameter("server", model.LdapServer));
            providerConfig.Parameters.Add(new ConnectionParameter("user", model.UserDn));
            // The password key here is "pass", not the "password" key the HTTP controller uses, so
            // key names are specific to each provider type.
            providerConfig.Parameters.Add(new ConnectionParameter("pass", model.Password));
            providerConfig.Parameters.Add(new ConnectionParameter("mapping", model.PropertyMapping));
            providerConfig.Parameters.Add(new ConnectionParameter("schema", model.SchemaClasses));
            // searchdn is written from model.SearchDn and read back into SearchDn; each key name
            // must match on both sides for the form to reload its value.
            providerConfig.Parameters.Add(new ConnectionParameter("searchdn", model.SearchDn));
            providerConfig.Parameters.Add(new ConnectionParameter("secure_auth", model.SecureAuth.ToString()));

            return providerConfig;
        }

        #endregion
    }
}
