/*
 * Drives the generated form for editing SdkConfig and returns to the SDK details page after both
 * cancel and a successful post. Form values are merged with the stored configuration so only the
 * editable fields change, and a changed port is checked for availability.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using OPSSDKPlugin.Config.SDK;
using VeltaBex.GUI;
using VeltaBex.GUI.ConfigGenerator;
using EltaTor;
using EltaTor.ConfigGenerator;

namespace OPSSDKPlugin.GUI.SDK
{
    [ControllerExport("SdkConfigGenerator")]
    class SdkConfigGeneratorController : BaseConfigGeneratorController<SdkConfig, SdkConfig, ISdkGuiService>
    {
        public const string Name = "SdkConfigGenerator";
        public override string GetDetailsControllerName
        {
            get { return "SdkDetails"; }
        }

        public override string CancelRedirectUrl
        {
            get { return "/SdkDetails/Index"; }
        }

        public override string PostRedirectUrl
        {
            get { return CancelRedirectUrl; }
        }

        /// <summary>
        /// ApiVersion and Enabled are copied back from the stored config, so the form never alters
        /// them; Enabled is switched by the details page's Enable and Disable actions instead.
        /// </summary>
        protected override SdkConfig GetConfigFromModel(SdkConfig model, SdkConfig storedConfig, FormCollection receivedData)
        {
            SdkConfig ret = base.GetConfigFromModel(model, storedConfig, receivedData);
            ret.ApiVersion = storedConfig.ApiVersion;
            ret.Enabled = storedConfig.Enabled;
            return ret;
        }

        protected override string GetDisplayName
        {
            get { return "OPS SDK"; }
        }

        protected override List<ValidationResult> GetAdditionalValidationResults(SdkConfig config, SdkConfig storedConfig, ISdkGuiService guiService, SdkConfig model)
        {
            // An unchanged port skips the availability check. After a port change, the returned
            // list holds only that check and no base validation. For example, moving from 7778 to
            // a port already in use yields one error on Port.
            if (config.Port == storedConfig.Port)
                return base.GetAdditionalValidationResults(config, storedConfig, guiService, model);

            var ret = new List<ValidationResult>();

            if (!PbxguiService.PortIsAvailable(config.Port))
            {
                ret.Add(new ValidationResult("Port", "This port is already in use. Please specify another port."));
            }

            return ret;
        }
    }
}
