/*
 * Maps a SQL addressbook provider's stored ProviderConfig to its edit form model and back.
 * GetModelFromConfig reads the connection string, the data source type and the query template.
 * GetConfigFromModel takes the config built by the base class, gives a new provider a Guid ID,
 * trims one trailing semicolon from the template, sets the type to SQL and writes the three keys,
 * updating those already present. Cancel and save both return to the providers submenu of the
 * Addressbook page.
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
using GarmeNia.Database;
using EltaTor;

namespace VelraVia.GUI.Controllers.Provider
{
    /// <summary>
    /// Exported under the Name constant, which is the controller name used to reach this form.
    /// </summary>
    [ControllerExport(Name)]
    class SqlAddressbookProviderGeneratorController : BaseEntityConfigGeneratorController<ProviderConfig, SqlAddressbookConfigGeneratorModel, IProviderEntityConfigGUIService>
    {
        #region Fields

        public const string Name = "SqlAddressbookProviderGenerator";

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

        public override string PostRedirectUrl
        {
            get { return CancelRedirectUrl; }
        }

        protected override SqlAddressbookConfigGeneratorModel GetModelFromConfig(ProviderConfig config, IProviderEntityConfigGUIService guiService)
        {
            var result = base.GetModelFromConfig(config, guiService);

            // With no stored datasource the form defaults to MySQL; with no stored querytemplate
            // the model's own initial template is kept.
            result.ConnectionString = config.Parameters.Contains("connectionstring") ? config.Parameters.Get("connectionstring").Value : string.Empty;
            // Enum.Parse throws if the stored text is neither a DataSourceType name nor a number.
            result.DataSource = config.Parameters.Contains("datasource")
                                    ? (DataSourceType)Enum.Parse(typeof(DataSourceType), config.Parameters.Get("datasource").Value)
                                    : DataSourceType.MySQL;
            result.QueryTemplate = config.Parameters.Contains("querytemplate") ? config.Parameters.Get("querytemplate").Value : result.QueryTemplate;

            return result;
        }

        protected override ProviderConfig GetConfigFromModel(SqlAddressbookConfigGeneratorModel model, ProviderConfig storedConfig, FormCollection receivedData)
        {
            var result = base.GetConfigFromModel(model, storedConfig, receivedData);

            // A null or empty ID marks a new provider and gets a fresh Guid string; an existing ID
            // is kept.
            if (string.IsNullOrEmpty(result.ID))
                result.ID = Guid.NewGuid().ToString();

            // Only one trailing semicolon is dropped, e.g. "SELECT 1;;" becomes "SELECT 1;". This
            // runs before the template is copied into the parameters.
            if (model.QueryTemplate.EndsWith(";"))
                model.QueryTemplate = model.QueryTemplate.Substring(0, model.QueryTemplate.Length - 1);

            // Set after the base call, so the saved type is SQL whatever the base config held.
            result.Type = AddressbookProviderType.SQL;

            // The connection string is written as given, including an empty value.
            if (result.Parameters.Contains("connectionstring"))
                result.Parameters.Get("connectionstring").Value = model.ConnectionString;
            else
                result.Parameters.Add(new ConnectionParameter("connectionstring", model.ConnectionString));

            // DataSource is stored by enum name so that GetModelFromConfig can read it back with
            // Enum.Parse.
            if (result.Parameters.Contains("datasource"))
                result.Parameters.Get("datasource").Value = model.DataSource.ToString();
            else
                result.Parameters.Add(new ConnectionParameter("datasource", model.DataSource.ToString()));

            // The stored template is the trimmed one, so reopening the form shows it without the
            // dropped semicolon.
            if (result.Parameters.Contains("querytemplate"))
                result.Parameters.Get("querytemplate").Value = model.QueryTemplate;
            else
                result.Parameters.Add(new ConnectionParameter("querytemplate", model.QueryTemplate));

            return result;
        }

        #endregion
    }
}
