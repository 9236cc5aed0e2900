/*
 * Drives the phone configuration form: GetModelFromConfig turns a stored PhoneConfig into the form
 * model, GetConfigFromModel turns a posted form back into a PhoneConfig, and
 * GetAdditionalValidationResults rejects duplicate IP addresses. The posted "action" field decides
 * between adding and editing. GetConfigFromModel stores that choice in _newConfig, and the
 * validation later reads it on the same instance. A separate JSON action looks up the default
 * configuration port of a phone brand.
 */
using VeltaBex.GUI.ConfigGenerator;
using VeltaBex.GUI.Telephones;
using VeltaBex.Telephones;
using OzTelephonePlugin.GUI.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using VeltaBex.Config.Telephones;
using EltaTor;
using EltaTor.ConfigGenerator;
using System;

namespace OzTelephonePlugin.GUI.Controllers
{
	[ControllerExport("TelephoneExtensionConfigGenerator")]
	public class TelephoneExtensionConfigGeneratorController
		: BaseEntityConfigGeneratorController<PhoneConfig, PhoneConfigGeneratorModel, ITelephoneGUIService>
	{
		public const string Name = "TelephoneExtensionConfigGenerator";
		public override string GetDetailsControllerName
		{
			get { return ""; }
		}

		public override string PostRedirectUrl
		{
			get { return "/TelephoneGrid/Index"; }
		}

		public override string CancelRedirectUrl 
		{
			get { return PostRedirectUrl; }
		}
			
		/// <summary>
		/// True when the last form passed to GetConfigFromModel had action "add"; it only has
		/// meaning after that method has run on this instance.
		/// </summary>
		private bool _newConfig;

		[HttpPost]
		public JsonResult GetDefaultConfigPortOfBrand(string brand)
		{
			var service = CreateWCFService<ITelephoneGUIService>();
			var phoneModels = service.GetPhoneModels();

			var filter = phoneModels.Where(config => config.Brand.Equals(brand));
			// Uses the first phone model whose brand equals the argument exactly,
			// case-sensitively; an unknown brand yields port 80.
			return Json(filter.Count() != 0
				? new { port = filter.First().DefaultConfigPort }
				: new {port = 80});
		}

		protected override PhoneConfigGeneratorModel GetModelFromConfig(PhoneConfig config, ITelephoneGUIService guiService)
		{
			PhoneConfigGeneratorModel model = base.GetModelFromConfig(config, guiService);

			#region Network settings
			if (config.Location != null)
			{
				model.IpAddress = config.Location.IPAddress;
				model.Port = config.Location.Port;
			}
			#endregion

			#region Phone settings
			if (config.Model != null)
			{
				if (!string.IsNullOrEmpty(config.ConfigUrl))
				{
					model.ConfigUrl = config.ConfigUrl;
				}
				else if(config.Location != null)
				{
					model.ConfigUrl = string.Format("http://{0}:{1}", config.Location.IPAddress, config.Model.DefaultConfigPort);
				}
				model.Model = config.Model.Brand;
			}
			else
            {
                // Without a known model, any stored URL is replaced by port 80 on the form's IP
                // address.
                model.ConfigUrl = string.Format("http://{0}:{1}", model.IpAddress, 80);
            }

			List<PhoneModelInfo> models = guiService.GetPhoneModels();
			// Every brand the service knows becomes an option of the model combo box.
			model.Models.AddRange(models.Select(m => m.Brand));
			if (config.Model != null)
			{
				model.Model = config.Model.Brand;
			}
			#endregion Phone settings

			return model;
		}

		protected override PhoneConfig GetConfigFromModel(PhoneConfigGeneratorModel model, PhoneConfig storedConfig, 
			FormCollection receivedData)
		{
			_newConfig = receivedData["action"] == "add";

			var service = CreateWCFService<ITelephoneGUIService>();

			if (storedConfig != null && !_newConfig)
			{
				//We get information about the phone model...
				var pmInfo = service.GetPhoneModel(model.Model);

				//We set the model
				if (pmInfo != null)
				{
					// Editing changes only the model and the configuration URL; a brand the
					// service does not know leaves the stored model as it was.
					storedConfig.Model = new PhoneModelInfo(model.Model, pmInfo.DefaultConfigPort);
				}

				//And the Config URL
				storedConfig.ConfigUrl = model.ConfigUrl;

				return storedConfig;
			}

			if (_newConfig && storedConfig == null)
			{
				// A new phone's MAC is resolved from its IP, and its model is resolved from that
				// MAC with an empty first argument; LastSeen is stamped with the local time of
				// creation.
				var macaddress = service.ResolveMacAddress(model.IpAddress);

				return new PhoneConfig(model.IpAddress,
					macaddress, model.Port, string.Empty, service.ResolvePhoneModel(string.Empty, macaddress))
					{
						LastSeen = DateTime.Now,
						ConfigUrl = model.ConfigUrl
					};
			}

			return base.GetConfigFromModel(model, storedConfig, receivedData);
		}

		protected override List<ValidationResult> GetAdditionalValidationResults(PhoneConfig config, PhoneConfig storedConfig, ITelephoneGUIService guiService, PhoneConfigGeneratorModel model)
		{


		    if (storedConfig == null)
		    {
                // A new entry is rejected if any stored configuration already has the same IP
                // address.
                IEnumerable<PhoneConfig> phoneConfigs = guiService.GetAllConfig().Where(phone => phone.Location.IPAddress == model.IpAddress);
                if(phoneConfigs.Count() != 0)
                {
                    return new List<ValidationResult>() 
                    { new ValidationResult("IpAddress", "This IP address is already in the list.")};
                }
                
		    }
            else if (_newConfig)
            {
                // Adding while a configuration for this phone already exists is reported as a
                // duplicate IP.
                return new List<ValidationResult>()
                    { new ValidationResult("IpAddress", "This IP address is already in the list.")};
            }

			return base.GetAdditionalValidationResults(config, storedConfig, guiService, model);

		}

	
	}
}
