/*
 * Turns a posted SQL SMS configuration form into an SMSDatabaseConfig. It links back to the SQL
 * SMS details controller and the database grid. The base controller maps the view model, and this
 * class then merges the comma-separated character replace rules and sets the Enabled flag.
 */
using System;
using System.Web.Mvc;
using OzDatabasePlugin.Config;
using OzDatabasePlugin.GUI.ViewModels;
using VeltaBex.GUI.ConfigGenerator;
using EltaTor;

namespace OzDatabasePlugin.GUI.Controllers
{
    [ControllerExport(ControllerName)]
    internal class SqlSmsExtensionConfigGeneratorController : BaseExtensionConfigGeneratorController<SMSDatabaseConfig, VmSqlSms, ISqlSMSGUIService>
    {
        public const string ControllerName = "SqlSmsConfigGenerator";

        public override string GetDetailsControllerName
        {
            get { return SqlSmsDetailsController.Name; }
        }

        public override string GetGridControllerName
        {
            get { return DatabaseGridController.Name; }
        }
        
        /// <summary>
        /// Builds on the base mapping. Only rules not already present are added, so duplicates are
        /// dropped. Example: posted "a,b" with existing ["a"] yields ["a","b"].
        /// </summary>
        protected override SMSDatabaseConfig GetConfigFromModel(VmSqlSms model, SMSDatabaseConfig storedConfig, FormCollection receivedData)
        {
            var config = base.GetConfigFromModel(model, storedConfig, receivedData);
            // Any exception is swallowed. For instance, a missing "CharReplaceRules" field makes
            // Split fail on null, and the config then keeps only the rules the base produced.
            try
            {
                var charactersRule = receivedData["CharReplaceRules"];
                var rulesList = charactersRule.Split(',');
                foreach (var rule in rulesList)
                {
                    if (!config.CharReplaceRules.Contains(rule))
                    {
                        config.CharReplaceRules.Add(rule);
                    }
                }
            }
            catch (Exception)
            {
                
            }
            // A new config (no stored one) starts enabled, while an existing one keeps its stored
            // Enabled value.
            config.Enabled = storedConfig == null || storedConfig.Enabled;
            return config;
        }
    }
}
