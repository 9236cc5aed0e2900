/*
 * Lets the user create and edit blacklist entries by converting between the stored
 * BlacklistEntryConfig and the form model. Stored addresses are shown one per line in a text area
 * and split back into a list on save, with every space removed. Before saving, each line must be a
 * single IP address or a range of two valid addresses joined by a dash. The expiration date is
 * shortened at its last colon for display and parsed back into a DateTime on save.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.Mvc;
using ZenvoNo.GUI.Security.Blacklist;
using ZenvoNo.GUI.Security.Interfaces;
using VeltaBex.GUI.ConfigGenerator;
using GarmeNia.Util;
using EltaTor;
using EltaTor.ConfigGenerator;
using EltaTor.ConfigGenerator.Attributes;

namespace ZenvoNo.GUI.Security.BlacklistEntry
{
    [ControllerExport(Name)]
    class BlacklistEntryCreatorController : BaseEntityConfigGeneratorController<BlacklistEntryConfig, BlacklistEntryGeneratorModel , IBlacklistGUIService>
    {
        public const string Name = "BlacklistEntryCreator";

        public override string GetDetailsControllerName
        {
            get { return Name; }
        }

        public override string PostRedirectUrl
        {
            // After saving, the security bar reopens on the Blacklist submenu; cancel uses the
            // same address.
            get { return "/SecurityBar/Index?subMenu=Blacklist&isAjaxRequest=true"; }
        }

        public override string CancelRedirectUrl
        {
            get { return PostRedirectUrl; }
        }

        protected override BlacklistEntryGeneratorModel GetModelFromConfig(BlacklistEntryConfig config, IBlacklistGUIService guiService)
        {
            var model = base.GetModelFromConfig(config, guiService);
            if (config != null && config.HostsOrIPs != null)
            {
                StringBuilder ipAddresses = new StringBuilder();
                foreach (var ip in config.HostsOrIPs)
                {
                    ipAddresses.AppendLine(ip);
                }
                model.HostsOrIPs = ipAddresses.ToString();
            }

            // Cuts the text from the last colon onward, so a value ending in "13:45:30" is shown
            // ending in "13:45"; text with no colon is left unchanged.
            var indexOf = model.ExpirationDate.LastIndexOf(':');
            if (indexOf > -1)
            {
                model.ExpirationDate = model.ExpirationDate.Substring(0, indexOf);
            }

            return model;
        }

        protected override BlacklistEntryConfig GetConfigFromModel(BlacklistEntryGeneratorModel model, BlacklistEntryConfig storedConfig, FormCollection receivedData)
        {
            var config = base.GetConfigFromModel(model, storedConfig, receivedData);
            if (!string.IsNullOrEmpty(model.HostsOrIPs))
            {
                // Lines are split on "\r\n" only, and blank lines are discarded.
                var lines = model.HostsOrIPs.Split(new[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);
                var trimmedLines = lines.Select(line => line.Replace(" ", "").Trim());
                config.HostsOrIPs = new List<string>(trimmedLines);
                // The expiration date is parsed only in this branch; when the address text is
                // empty, the config keeps whatever date the base conversion produced.
                config.ExpirationDate = System.DateTime.Parse(model.ExpirationDate);
            }
            else
            {
                config.HostsOrIPs = new List<string>();
            }
            return config;
        }

        protected override List<ValidationResult> GetAdditionalValidationResults(BlacklistEntryConfig config, BlacklistEntryConfig storedConfig, IBlacklistGUIService guiService, BlacklistEntryGeneratorModel model)
        {
            // The lines get the same space removal as on save, so validation checks the strings
            // that will be stored.
            var lines = model.HostsOrIPs.Split(new[] { System.Environment.NewLine }, System.StringSplitOptions.RemoveEmptyEntries);
            var trimmedLines = lines.Select(l => l.Replace(" ", "").Trim());
            List<ValidationResult> validationResults = new List<ValidationResult>();
            foreach (var ip in trimmedLines)
            {
                if (ip.Contains("-"))
                {
                    var range = ip.Split('-');
                    if(range.Length != 2)
                    {
                        // Each bad line adds its own result with the same message, so three bad
                        // lines produce three identical errors.
                        validationResults.Add(new ValidationResult("HostsOrIPs", "The input given contains invalid addresses."));
                    }
                    else if(!NetworkHelper.IsIpAddressValid(range[0]) || !NetworkHelper.IsIpAddressValid(range[1]))
                    {
                        validationResults.Add(new ValidationResult("HostsOrIPs", "The input given contains invalid addresses."));
                    }
                }
                else
                {
                    if(!NetworkHelper.IsIpAddressValid(ip))
                    {
                        validationResults.Add(new ValidationResult("HostsOrIPs", "The input given contains invalid addresses."));
                    }
                }
            }
            
            // An empty list means every line passed.
            return validationResults;
        }
    }
}
