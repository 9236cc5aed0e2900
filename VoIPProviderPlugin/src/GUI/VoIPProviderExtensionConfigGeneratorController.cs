/*
 * Serves the configuration generator pages for VoIP provider connections and is exported under the
 * name VoIPProviderConfigGenerator. Two JSON actions feed the browser: one returns a known
 * provider template with display names filled in, and the other lists the call properties that a
 * given SIP header part may be mapped to. The overrides extend the base model/config conversion by
 * moving the two SIP mappings, parsing them from posted semicolon-separated text on save. On save
 * they also fill in codec lists and an RTP port range when these are missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using VeltaBex.Config;
using VeltaBex.GUI;
using VeltaBex.GUI.ConfigGenerator;
using EltaTor;
using EltaTor.ConfigGenerator.Extensions;
using VoIPProviderPlugin.Config;
using VeltaBex.Config.SIP;
using VoIPProviderPlugin.GUI.Model;

namespace VoIPProviderPlugin.GUI
{
    [ControllerExport(Name)]
    public class VoIPProviderExtensionConfigGeneratorController : BaseExtensionConfigGeneratorController<VoIPProviderConfig, VoIPProviderConfigGeneratorModel, IVoIPProvidersGUIService>
    {
        public const string Name = "VoIPProviderConfigGenerator";
        public override string GetDetailsControllerName
        {
            get { return "VoIPProviderDetails"; }
        }

        /// <summary>
        /// The display fields are written into the cached template object itself before
        /// serialization, so later requests for the same provider overwrite them with the same
        /// values.
        /// </summary>
        public JsonResult GetProviderConfiguration(string providerName)
        {
            var conf = KnownVoipProviderConfigurations.Configs.Get(providerName);
            SetMappingDisplayValues(conf.InboundParameterMapping);
            SetMappingDisplayValues(conf.OutboundParameterMapping);
            return Json(conf);
        }

        /// <summary>
        /// sipfield must name a SIPHeaderPart member, whose AssignablePropertiesAttribute lists the
        /// allowed property names. The result maps each allowed SIPMappingProperty name to its
        /// display name, and a header without the attribute yields an empty object.
        /// </summary>
        public JsonResult GetFieldMapping(string sipfield)
        {
            MemberInfo[] memInfo = typeof(SIPHeaderPart).GetMember(sipfield);
            var attr = memInfo[0].GetCustomMemberAttribute<AssignablePropertiesAttribute>();
            var availProperties = (attr != null ? attr.Properties : new List<string>());
            var result = new Dictionary<string, string>();
            var enumType = typeof(SIPMappingProperty);
            foreach (var val in Enum.GetValues(enumType))
            {
                var name = val.ToString();
                if (availProperties.Contains(name))
                {
                    var displayName = enumType.GetEnumDisplayName(name);
                    result.Add(name, displayName);
                }
            }
            return Json(result);
        }

        /// <summary>
        /// After the base conversion, the stored mapping configs are attached to the view models so
        /// the form works on the saved mappings.
        /// </summary>
        protected override VoIPProviderConfigGeneratorModel GetModelFromConfig(VoIPProviderConfig config, IVoIPProvidersGUIService guiService)
        {
            var model = base.GetModelFromConfig(config, guiService);
            model.OutboundParameterMapping.MappingConfig = config.OutboundParameterMapping;
            model.InboundParameterMapping.MappingConfig = config.InboundParameterMapping;
            return model;
        }

        protected override VoIPProviderConfig GetConfigFromModel(VoIPProviderConfigGeneratorModel model, VoIPProviderConfig storedConfig, FormCollection receivedData)
        {
            var config = base.GetConfigFromModel(model, storedConfig, receivedData);
            // Mappings are rebuilt from the posted text fields rather than taken from the bound
            // model.
            config.OutboundParameterMapping = GetProviderMapping(receivedData["OutboundParameterMapping"]);
            config.InboundParameterMapping = GetProviderMapping(receivedData["InboundParameterMapping"]);

            // Comma-separated payload types are appended to whatever the lists already hold, and
            // int.Parse throws on any non-numeric entry, including an empty one left by a trailing
            // comma.
            if (!string.IsNullOrEmpty(receivedData["CurrentAudioCodecIds"]))
                config.AudioCodecIds.AddRange(receivedData["CurrentAudioCodecIds"].Split(',').ToList().Select(int.Parse));
            if (!string.IsNullOrEmpty(receivedData["CurrentVideoCodecIds"]))
                config.VideoCodecIds.AddRange(receivedData["CurrentVideoCodecIds"].Split(',').ToList().Select(int.Parse));

            // An empty list gets the service's default payload types for that media type.
            if (config.AudioCodecIds.Count == 0)
            {
                var defaultAudios = GUIService.GetDefaultCodecPayloadTypes(Ozeki.Media.Codec.CodecMediaType.Audio);
                foreach (var id in defaultAudios)
                {
                    config.AudioCodecIds.Add(id);
                }
            }

            if (config.VideoCodecIds.Count == 0)
            {
                var defaultVideos = GUIService.GetDefaultCodecPayloadTypes(Ozeki.Media.Codec.CodecMediaType.Video);
                foreach (var id in defaultVideos)
                {
                    config.VideoCodecIds.Add(id);
                }
            }
            // This check runs after the defaults are added, so without an activated license
            // payload type 18, held in g729CodecValue, is removed whether it was posted or
            // defaulted.
            if (!GUIService.LicenseIsActivated())
            {
                var g729CodecValue = 18;
                config.AudioCodecIds.Remove(g729CodecValue);
            }
            // Zero counts as unset, and the defaults give a range of 20000 to 20100. The swap runs
            // after the defaults, so a half-filled range still ends ordered: min 25000 with max 0
            // becomes max 20100 and is then swapped to 20100–25000.
            if (config.RTPMaxPort == 0)
            {
                config.RTPMaxPort = 20100;
            }
            if (config.RTPMinPort == 0)
            {
                config.RTPMinPort = 20000;
            }
            if (config.RTPMaxPort < config.RTPMinPort)
            {
                var temp = config.RTPMinPort;
                config.RTPMinPort = config.RTPMaxPort;
                config.RTPMaxPort = temp;
            }
            return config;
        }

        private void SetMappingDisplayValues(SIPMappingConfig mapping)
        {
            var headerType = typeof (SIPHeaderPart);
            var propertyType = typeof (SIPMappingProperty);
            foreach (var mappingItem in mapping.Mappings)
            {
                mappingItem.HeaderDisplayValue = mappingItem.Header.ToString();
                mappingItem.HeaderDisplayName = headerType.GetEnumDisplayName(mappingItem.HeaderDisplayValue);
                mappingItem.PropertyDisplayValue = mappingItem.Property.ToString();
                mappingItem.PropertyDisplayName = propertyType.GetEnumDisplayName(mappingItem.PropertyDisplayValue);
            }
        }

        /// <summary>
        /// Parses one mapping per line in the form header;property;value. Lines without exactly
        /// three fields, such as a blank trailing line, are skipped, and Enum.Parse is
        /// case-sensitive and throws on an unknown name. Trim also drops the carriage return of
        /// CRLF line ends, so "From_User;Username;" followed by a carriage return yields an empty
        /// value.
        /// </summary>
        private SIPMappingConfig GetProviderMapping(string mappingText)
        {
            string[] allLines = mappingText.Split('\n');
            var mappings = new SIPMappingConfig();
            foreach (var line in allLines)
            {
                var fields = line.Split(';');
                if (fields.Length == 3)
                {
                    mappings.Mappings.Add(new SIPMappingItem((SIPHeaderPart)System.Enum.Parse(typeof(SIPHeaderPart), fields[0]), (SIPMappingProperty)System.Enum.Parse(typeof(SIPMappingProperty), fields[1]), fields[2].Trim()));
                }
            }
            return mappings;
        }
    }
}
