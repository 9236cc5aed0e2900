/*
 * Defines the form model for a PSTN device and the controller that converts between that model and
 * PSTNConfig. Attributes on the model drive the generated form: pages, groups, validation limits,
 * custom views, and which properties go into the data contract or the config. GetModelFromConfig
 * hands the stored parameter mappings to the mapping editors. GetConfigFromModel parses the posted
 * mapping text back into SIPMappingConfig and, in SIPTrunk mode, copies the gateway address into
 * LastIPAddress. GetAdditionalValidationResults checks the fields that matter for the chosen mode.
 * GetFieldMapping serves the mapping editor, listing which SIPMappingProperty values a given
 * SIPHeaderPart accepts.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GarmeNia.Settings.Attributes;

using VeltaBex;
using VeltaBex.Config.SIPTrunk;
using VeltaBex.Config.SIP;
using VeltaBex.GUI;
using VeltaBex.GUI.ConfigGenerator;
using VeltaBex.GUI.Extension;

using EltaTor.ConfigGenerator.Attributes;
using EltaTor.ExampleSolutions;
using EltaTor;
using System.Web.Mvc;
using EltaTor.ConfigGenerator.Extensions;
using System.ComponentModel.DataAnnotations;
using EltaTor.BreadCrumbs;
using ValidationResult = EltaTor.ConfigGenerator.ValidationResult;

namespace TalveRia.GUI
{
    [System.Runtime.Serialization.DataContract]
    [Html(
       IncludeJavascript = "/DllResources/ZenvoNo/GUI/Scripts/sipmapper.js"
        )]
    public class PSTNConfigGeneratorModel : IConfigModel
    {
        /// <summary>
        /// Read-only in the form. The pattern allows one or more letters, digits, underscores or
        /// hyphens, so "gw_1" passes and "gw 1" fails.
        /// </summary>
        [Html( Readonly ="readonly")]
        [Group("Identification", "Specify a unique name for this connection. This can be the name of the PSTN device or the connection it uses. It cannot contain spaces and special characters.")]
        [System.Runtime.Serialization.DataMember]
        [Display(Name="Connection name")]
		[ConfigField(Name="ConnectionName")]
        [Required]
        [Page("General")]
        [RegularExpression("^[A-Za-z0-9_-]+$", ErrorMessage = "This connection name is not valid.")]
        public string ID { get; set; }

        /// <summary>
        /// Carries no data of its own; ConfigIgnoreField keeps it out of the config, and it only
        /// places the connection custom view in the Authentication group.
        /// </summary>
        [Group("Authentication")]
        [Html(CustomView="~/GUI/Views/PSTNConnectionView.cshtml")]
        [ConfigIgnoreField]
        public string ConfigView { get; set; }

        /// <summary>
        /// Chooses which branch of GetAdditionalValidationResults runs, and how SIPTrunkProvider
        /// reports status and client info.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [DataType("RadioList")]
        [ScaffoldColumn(true)]
        public PSTNMode Mode { get; set; }

        [ScaffoldColumn(true)]
        [Display(Name="PSTN device hostname or IP")]
        [System.Runtime.Serialization.DataMember]
        [StringLength(100)]
        public string GatewayAddress { get; set; }

        /// <summary>
        /// The Range check here applies to the model. The same limits are checked again on the
        /// config, but only in SIPTrunk mode.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [Display(Name="Port")]
        [Range(1, 65535)]
        [ScaffoldColumn(true)]
        public int GatewayPort { get; set; }

        [StringLength(100)]
        [Display(Description="Setup the following SIP account in Ozeki Phone System XE PBX and configure the PSTN device to use this SIP account to register or authenticate depending on gateway settings.")]
        [System.Runtime.Serialization.DataMember]
        [ScaffoldColumn(true)]
        public string Username { get; set; }

        /// <summary>
        /// Stored under the config field name AuthName instead of this property's name.
        /// </summary>
        [StringLength(100)]
        [Html(SameAsProperty="Username")]
        [ConfigField(Name="AuthName")]
        [ScaffoldColumn(true)]
        public string AuthorizationName { get; set; }

        [DataType(DataType.Password)]
        [System.Runtime.Serialization.DataMember]
        [ScaffoldColumn(true)]
        public string Password { get; set; }

        [System.Runtime.Serialization.DataMember]
        [Range(1, 1000)]
        [Required]
        [Group("Call capacity")]
        [Display(Name="Maximum number of simultaneous calls")]
        public int MaxSimultaneousCalls { get; set; }

        /// <summary>
        /// Outbound and inbound mappings share the same custom view and group text but sit on
        /// separate pages.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [Group("Parameter mapping", "Defining this parameter mapping requires <b>SIP knowledge</b>. Any unsupervised or unnecessary changes can cause this PSTN device to <b>malfunction</b>.")]
        [Html(CustomView="~/GUI/Views/SIPMapping.cshtml")]
        [Page("Outbound parameters")]
        public SIPMappingViewModel OutboundParameterMapping { get; set; }

        [Group("Parameter mapping", "Defining this parameter mapping requires <b>SIP knowledge</b>. Any unsupervised or unnecessary changes can cause this PSTN device to <b>malfunction</b>.")]
        [Page("Inbound parameters")]
        [System.Runtime.Serialization.DataMember]
        [Html(CustomView="~/GUI/Views/SIPMapping.cshtml")]
        public SIPMappingViewModel InboundParameterMapping { get; set; }

        [ScaffoldColumn(true)]
        [StringLength(100)]
        [System.Runtime.Serialization.DataMember]
        public string Description { get; set; }

        [System.Runtime.Serialization.DataMember]
        [ScaffoldColumn(true)]
        public string OtherPhoneNumbers { get; set; }

        [ScaffoldColumn(true)]
        [System.Runtime.Serialization.DataMember]
        public string LastIPAddress { get; set; }

        [System.Runtime.Serialization.DataMember]
        [ScaffoldColumn(true)]
        public bool Enabled { get; set; }

        /// <summary>
        /// This property and UserAgentName have no DataMember attribute, so they are outside the
        /// data contract.
        /// </summary>
        [ScaffoldColumn(true)]
        public string DisplayName { get; set; }

        [ScaffoldColumn(true)]
        public string UserAgentName { get; set; }

        [ScaffoldColumn(true)]
        [ConfigIgnoreField]
        public ConfigHeader Header { get; set; }
        
        /// <summary>
        /// Fills each mapping view model with its direction-specific properties, so a new model has
        /// both mapping tables ready before GetModelFromConfig assigns their stored configs.
        /// </summary>
        public PSTNConfigGeneratorModel()
        {
            OutboundParameterMapping = new SIPMappingViewModel();
            OutboundParameterMapping.AddOutboundProperties();

            InboundParameterMapping = new SIPMappingViewModel();
            InboundParameterMapping.AddInboundProperties();
        }
    }

    [ControllerExport(Name)]
    class PSTNConfigGeneratorController : BaseExtensionConfigGeneratorController<PSTNConfig,
        PSTNConfigGeneratorModel, ISIPTrunkingGUIService>
    {
        public const string Name = "PSTNConfigGenerator";

        /// <summary>
        /// Must match PSTNDetailsController.ControllerName so that the details link resolves.
        /// </summary>
        public override string GetDetailsControllerName
        {
            get { return "PSTNDetails"; }
        }

        /// <summary>
        /// sipfield is expected to name a SIPHeaderPart member. For an unknown name, GetMember
        /// returns an empty array and indexing it throws.
        /// </summary>
        public JsonResult GetFieldMapping(string sipfield)
        {
            var headerPartType = typeof(SIPHeaderPart);
            var member = headerPartType.GetMember(sipfield);
            AssignablePropertiesAttribute atr = member[0].GetCustomMemberAttribute<AssignablePropertiesAttribute>();

            // If the member has no AssignablePropertiesAttribute, the list is empty and the result
            // is an empty JSON object.
            var list = (atr != null) ? atr.Properties : new List<string>();

            Dictionary<string, string> items = new Dictionary<string, string>();

            var mappingPropertyType = typeof(SIPMappingProperty);
            // Walks the enum values in declaration order and keeps only those named in the
            // attribute. Each becomes an entry keyed by the enum name, with its display name as
            // the value. For example, an attribute listing two names yields two entries.
            foreach (var value in Enum.GetValues(mappingPropertyType))
            {
                string valueId = value.ToString();

                if (list.Contains(valueId))
                {
                    string displayName = mappingPropertyType.GetEnumDisplayName(valueId);
                    items.Add(valueId, displayName);
                }
            }
            // MVC's default Json result refuses GET requests, so the mapping editor has to POST to
            // this action.
            return Json(items);
        }

        protected override PSTNConfigGeneratorModel GetModelFromConfig(PSTNConfig config, ISIPTrunkingGUIService guiService)
        {
            // After the base conversion, the mapping view models built in the constructor receive
            // the stored mapping configs, so the editors show the saved rows.
            PSTNConfigGeneratorModel model = base.GetModelFromConfig(config, guiService);
            
            model.OutboundParameterMapping.MappingConfig = config.OutboundParameterMapping;
            model.InboundParameterMapping.MappingConfig = config.InboundParameterMapping;

            return model;
        }

        protected override PSTNConfig GetConfigFromModel(PSTNConfigGeneratorModel model, PSTNConfig storedConfig, FormCollection receivedData)
        {
            PSTNConfig config = base.GetConfigFromModel(model, storedConfig, receivedData);
            
            // Only trunk mode copies the gateway address into LastIPAddress;
            // SIPTrunkProvider.GetClientInfo shows it as "Last IP address" for that mode.
            if (model.Mode == PSTNMode.SIPTrunk)
            {
                config.LastIPAddress = model.GatewayAddress;
            }
            // The mappings are read from the raw posted fields, not from the bound model.
            // GetProviderMapping splits its argument directly, so both fields must be posted.
            config.OutboundParameterMapping = GetProviderMapping(receivedData["OutboundParameterMapping"]);
            config.InboundParameterMapping = GetProviderMapping(receivedData["InboundParameterMapping"]);
            return config;
        }

        /// <summary>
        /// Trunk mode checks the config's gateway address and port; every other mode checks the
        /// model's credentials. Each result names the field it belongs to, so the form can show it
        /// beside that input.
        /// </summary>
        protected override List<ValidationResult> GetAdditionalValidationResults(PSTNConfig config,
            PSTNConfig storedConfig, ISIPTrunkingGUIService guiService, PSTNConfigGeneratorModel model)
        {
            var validationResults = new List<ValidationResult>();

            if (config.Mode == PSTNMode.SIPTrunk)
            {
                var ipAddressRegex = new System.Text.RegularExpressions.Regex(@"^(([0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5])\.){3}([0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5])$");

                if (config.GatewayAddress == null || !ipAddressRegex.IsMatch(config.GatewayAddress))
                {
                    validationResults.Add(new ValidationResult("GatewayAddress","IP address is not valid."));
                }

                if (config.GatewayPort < 1 || config.GatewayPort > 65535)
                {
                    validationResults.Add(new ValidationResult("GatewayPort","The field Port must be between 1 and 65535."));
                }
            }
            else
            {
                // IsNullOrWhiteSpace means a value of only spaces counts as missing.
                if (string.IsNullOrWhiteSpace(model.Username))
                {
                    validationResults.Add(new ValidationResult("Username", "The Username field is required."));
                }

                if (string.IsNullOrWhiteSpace(model.AuthorizationName))
                {
                    validationResults.Add(new ValidationResult("AuthorizationName", "The AuthorizationName field is required."));
                }

                if (string.IsNullOrWhiteSpace(model.Password))
                {
                    validationResults.Add(new ValidationResult("Password", "The Password field is required."));
                }
            }

            return validationResults;
        }

        /// <summary>
        /// Expects lines separated by '\n', each holding a header part name, a property name and a
        /// value separated by ';'. Any line that does not split into exactly three fields is
        /// skipped, such as an empty trailing line or "a;b;c;d". Only the value is trimmed, which
        /// also removes a trailing '\r'. Enum.Parse throws on a name the enum does not define.
        /// </summary>
        private SIPMappingConfig GetProviderMapping(string str)
        {
            SIPMappingConfig mappings = new SIPMappingConfig();

            string[] rows = str.Split('\n');

            foreach (var row in rows)
            {
                var cols = row.Split(';');

                if (cols.Length == 3)
                {
                    mappings.Mappings.Add(new SIPMappingItem((SIPHeaderPart)Enum.Parse(typeof(SIPHeaderPart), cols[0]),
                        (SIPMappingProperty)Enum.Parse(typeof(SIPMappingProperty), cols[1]), cols[2].Trim()));
                }
            }

            return mappings;
        }
    }
}
