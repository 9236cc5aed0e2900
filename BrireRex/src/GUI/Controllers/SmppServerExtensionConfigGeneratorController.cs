/*
 * Builds the stored SMPP server extension configuration from a posted form, adding to the base
 * class mapping of model and form data.
 */
using VeltaBex.GUI.ConfigGenerator;
using PridaRa.Config;
using EltaTor;

namespace BrireRex.GUI.Controllers
{
    [ControllerExport ("SmppServerExtensionConfigGenerator")]
    internal class SmppServerExtensionConfigGeneratorController :
        BaseMessageHandlerConfigGeneratorController
        <ConfigSmppServerExtension, ConfigSmppServerExtension, ISmppServerExtensionGUIService>
    {
        public const string ControllerName = "SmppServerExtensionConfigGenerator";

        public override string GetDetailsControllerName { get { return "SmppServerExtensionDetails"; } }

        protected override ConfigSmppServerExtension GetConfigFromModel (ConfigSmppServerExtension model, ConfigSmppServerExtension storedConfig, System.Web.Mvc.FormCollection receivedData)
        {
            var config = base.GetConfigFromModel (model, storedConfig, receivedData);
            config.AllwaysHoldInContainer = true;  
            // Hold-in-container is forced on. A new config with no stored one starts enabled,
            // while an edit keeps the stored Enabled flag and LastIPAddress, so the form changes
            // neither.
            config.Enabled = storedConfig == null || storedConfig.Enabled;
            config.LastIPAddress = storedConfig == null ?"" : storedConfig.LastIPAddress; 
            return config;
        }
    }
}
