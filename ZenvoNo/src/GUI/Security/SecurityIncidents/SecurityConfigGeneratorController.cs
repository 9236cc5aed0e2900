/*
 * Edit controller for the security incident settings, in which SecurityConfig serves as both form
 * model and stored config. After save or cancel it returns to the Security submenu of the
 * preferences bar.
 */
using GarmeNia;
using VeltaBex.GUI.ConfigGenerator;
using EltaTor;
using ZenvoNo.GUI.Security.Interfaces;

namespace ZenvoNo.GUI.Security.SecurityIncidents
{
    [ControllerExport(Name)]
    class SecurityConfigGeneratorController : BaseConfigGeneratorController<SecurityConfig, SecurityConfig, ISecurityGUIService>
    {
        public const string Name = "SecurityConfigGenerator";

        public override string GetDetailsControllerName { get { return Name; } }
        public override string PostRedirectUrl { get { return "/PreferencesBar/Index?subMenu=Security&isAjaxRequest=true"; } }
        public override string CancelRedirectUrl { get { return PostRedirectUrl; } }

        protected override string GetDisplayName { get { return "Security incidents"; } }

        protected override SecurityConfig GetConfigFromModel(SecurityConfig model, SecurityConfig storedConfig, System.Web.Mvc.FormCollection receivedData)
        {
            SecurityConfig config = base.GetConfigFromModel(model, storedConfig, receivedData);
            // After the base conversion, Enabled is copied from the posted model, so the checkbox
            // state is what gets saved.
            config.Enabled = model.Enabled;
            return config;
        }
    }
}
