/*
 * Converts the preferences configuration to and from its form model, picks a script to run after a
 * save, and checks the RTP port range and any changed web-server ports. GetModelFromConfig fills
 * the codec lists, listen addresses, RTP range and TTS voices for display. GetConfigFromModel
 * rebuilds the config from the posted form fields, adds default codecs and keeps stored values
 * that the form does not carry. GetAdditionalValidationResults reads model.RTPPortRange, which
 * GetConfigFromModel rebuilds from the posted min and max, so the range check sees the submitted
 * values only if that conversion has already run. The port checks ask a WCF service which ports
 * are already in use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarmeNia.Util;
using EltaTor;
using VeltaBex.GUI.ConfigGenerator;
using EltaTor.ConfigGenerator.Attributes;
using System.Runtime.Serialization.Formatters;
using EltaTor.ConfigGenerator;
using VeltaBex.GUI;
using System.Web.Mvc;

namespace ZenvoNo.GUI.General
{
    [ControllerExport("PreferencesConfigGenerator")]
    internal class PreferencesConfigGeneratorController : BaseConfigGeneratorController<PreferencesConfig, PreferencesConfigGeneratorModel, IPreferencesGUIService>
    {
        /// <summary>
        /// Matches the name given to ControllerExport above.
        /// </summary>
        public const string Name = "PreferencesConfigGenerator";

        public override string GetDetailsControllerName
        {
            get { return "PreferencesBar"; }
        }

        protected override string GetDisplayName
        {
            get { return "Preferences"; }
        }

   
        public override string PostRedirectUrl
        {
            get { return "/PreferencesBar"; }
        }

        /// <summary>
        /// Cancel and save both return to the same page.
        /// </summary>
        public override string CancelRedirectUrl
        {
            get { return this.PostRedirectUrl; }
        }


        public void RestartGUIService()
        {
            // Creates a fresh WCF proxy on each call and asks it to restart the web server.
            var service = CreateWCFService<IPBXGUIService>();
            service.RestartWebServer();
        }


        protected override PreferencesConfigGeneratorModel GetModelFromConfig(PreferencesConfig config, IPreferencesGUIService guiService)
        {
            var retval = base.GetModelFromConfig(config, guiService);
            // Codec keys become strings so they match the comma-separated values posted back, e.g.
            // key 8 becomes "8".
            retval.AudioCodecs = guiService.GetAllAudioCodecs().ToDictionary(pair => pair.Key.ToString(), pair => pair.Value);
            retval.VideoCodecs = guiService.GetAllVideoCodecs().ToDictionary(pair => pair.Key.ToString(), pair => pair.Value);
            retval.CurrentAudioCodecs = config.AudioCodecs.Select(codec => codec.Key.ToString()).ToList();
            retval.CurrentVideoCodecs = config.VideoCodecs.Select(codec => codec.Key.ToString()).ToList();
            // Without an activated license, the codec keyed "18" is removed from both the
            // available and the selected lists, so it can be neither shown nor kept selected.
            if (!guiService.LicenseIsActivated())
            {
                retval.AudioCodecs.Remove("18");
                retval.CurrentAudioCodecs.Remove("18");
            }

            retval.ListenedAddress = NetworkHelper.GetAddresses();
            retval.CurrentListenedAddress = config.ListenedAddress;
            // Defaults to every local address only when none are stored and no transport type
            // (TCP, TLS or UDP) is enabled.
            if (retval.CurrentListenedAddress == null || retval.CurrentListenedAddress.Count == 0)
                if (!config.TransportTypeTCP && !config.TransportTypeTLS && !config.TransportTypeUDP)
                    retval.CurrentListenedAddress = retval.ListenedAddress;
            // The Range object and the separate min and max fields are both filled, because the
            // form posts the separate fields and validation reads the Range.
            retval.RTPPortRange = new Range { Max = config.MaxRTPPort, Min = config.MinRTPPort };
            retval.RTPPortRangeMin = config.MinRTPPort;
            retval.RTPPortRangeMax = config.MaxRTPPort;
            retval.ExtensionNameLength = (ExtensionNumerFormat)config.ExtensionNameLength;
            retval.NATTraversalMethod = (NATTraversalMethodTypeDisplay)config.NATTraversalMethod;
            retval.TtsLanguages = guiService.GetAvailableTTSVoices();
            // Takes the first available voice, or stays null if the service returns none.
            if (retval.TtsLanguage == null)
                retval.TtsLanguage = retval.TtsLanguages.FirstOrDefault();
            return retval;
        }

        protected override PreferencesConfig GetConfigFromModel(PreferencesConfigGeneratorModel model, PreferencesConfig storedConfig, FormCollection receivedData)
        {
            var retval = base.GetConfigFromModel(model, storedConfig, receivedData);
            // An absent or empty field counts as unchecked, so music on hold is turned off
            // explicitly rather than kept from the base mapping.
            if (string.IsNullOrEmpty(receivedData["EnableMusicOnHold"]))
                retval.EnableMusicOnHold = false;
            if (!string.IsNullOrEmpty(receivedData["CurrentListenedAddress"]))
                retval.ListenedAddress = receivedData["CurrentListenedAddress"].Split(',').ToList();
            if (!string.IsNullOrEmpty(receivedData["CurrentAudioCodecs"]))
                retval.AudioCodecs = receivedData["CurrentAudioCodecs"].Split(',').ToDictionary(int.Parse, s => s);
            if (!string.IsNullOrEmpty(receivedData["CurrentVideoCodecs"]))
                retval.VideoCodecs = receivedData["CurrentVideoCodecs"].Split(',').ToDictionary(int.Parse, s => s);
            // Auto generate audio and video codecs if none are specified
            if (retval.AudioCodecs.Count == 0)
            {
                // Applies only when neither the form nor the base mapping supplied any audio
                // codec.
                retval.AudioCodecs.Add(8, "PCMA (8)");
                retval.AudioCodecs.Add(9, "G722 (9)");
                retval.AudioCodecs.Add(0, "PCMU (0)");
                retval.AudioCodecs.Add(101, "telephone-event (101)");
            }
            if (retval.VideoCodecs.Count == 0)
            {
                retval.VideoCodecs.Add(99, "H264 (99)");
            }
            // The RTP ports come from the separate min and max fields, not from the Range object.
            retval.MaxRTPPort = model.RTPPortRangeMax;
            retval.MinRTPPort = model.RTPPortRangeMin;

            retval.NATTraversalMethod = (PreferencesConfig.NATTraversalMethodType)model.NATTraversalMethod;
            retval.ExtensionNameLength = (int)model.ExtensionNameLength;
            // IISUsed is always copied from the stored config, so the form cannot change it.
            retval.IISUsed = (storedConfig.IISUsed);
            // Rebuilds the Range from the posted bounds so the later range validation checks what
            // was submitted.
            model.RTPPortRange = new Range { Max = model.RTPPortRangeMax, Min = model.RTPPortRangeMin };
            // Keeps the stored on-hold file when the form sent no file name, so saving without an
            // upload does not clear it.
            if (storedConfig != null && !string.IsNullOrEmpty(storedConfig.OnHoldFileName) && string.IsNullOrEmpty(retval.OnHoldFileName))
                retval.OnHoldFileName = storedConfig.OnHoldFileName;
            return retval;
        }


        protected override string GetAdditionalActions(PreferencesConfig config, PreferencesConfig storedConfig, IPreferencesGUIService guiService, PreferencesConfigGeneratorModel model)
        {
            // A changed HTTP or HTTPS port returns this script path instead of the base action.
            if (config.HttpServerPort != storedConfig.HttpServerPort || config.HttpsServerPort != storedConfig.HttpsServerPort)
                return "/DllResources/ZenvoNo/GUI/Scripts/portsChanged.js";
            return base.GetAdditionalActions(config, storedConfig, guiService, model);
        }


        protected override List<ValidationResult> GetAdditionalValidationResults(PreferencesConfig config, PreferencesConfig storedConfig, IPreferencesGUIService guiService, PreferencesConfigGeneratorModel model)
        {
            var retval = new List<ValidationResult>();
            // An invalid range flags both fields and returns at once, so no port checks run.
            if (!model.RTPPortRange.Validate())
            {
                retval.Add(new ValidationResult("RTPPortRangeMin", "This range value is not valid."));
                retval.Add(new ValidationResult("RTPPortRangeMax", "This range value is not valid."));
                return retval;
            }

            // Port checks run only when a web-server port changed; otherwise the base validation
            // decides.
            if (config.HttpServerPort != storedConfig.HttpServerPort || config.HttpsServerPort != storedConfig.HttpsServerPort)
            {
                IPBXGUIService service = CreateWCFService<IPBXGUIService>();
                List<PortInfo> usedPorts = service.GetAllUsedPorts();
                // Looks up whether the new HTTP port is already one of the ports in use reported
                // by the service.
                PortInfo port = usedPorts.FirstOrDefault(usPort => usPort.Port == config.HttpServerPort);
                // HTTPS together with IIS is rejected before any port conflict is checked.
                if (config.HttpsEnabled && config.IISUsed)
                {
                    retval.Add(new ValidationResult("HttpsEnabled", "HTTPS port cannot be enabled if you use IIS webserver"));
                    return retval;
                }

                // A port not in the in-use list is then checked for availability; a port that is
                // in the list fails only if it is the secured one.
                if (port == null)
                {
                    // port is not used by us
                    if (service.PortIsAvailable(config.HttpServerPort))
                    {
                        // port is not used by another application
                        if (config.HttpsEnabled && config.HttpServerPort == config.HttpsServerPort)
                        {
                            retval.Add(new ValidationResult("HttpServerPort", "Port cannot be the same as https port."));
                        }
                    }
                    else
                    {
                        // port is used by another application
                        retval.Add(new ValidationResult("HttpServerPort", "Port is probably used by another application."));
                    }
                }
                else if (port.IsSecured)
                {
                    // Port is used as https port
                    retval.Add(new ValidationResult("HttpServerPort", "Port is used by the web server as https port."));
                }

                // HTTPS checks are skipped once the HTTP port has produced an error.
                if (retval.Count != 0)
                    return retval;

                // Example: HTTP 8080 free and HTTPS 8080 free fails with the same-port error, and
                // so does HTTPS 8080 when it is already in the in-use list.
                if (config.HttpsEnabled)
                {
                    port = usedPorts.FirstOrDefault(usPort => usPort.Port == config.HttpsServerPort);
                    if (port == null)
                    {
                        // port is not used by us
                        if (service.PortIsAvailable(config.HttpsServerPort))
                        {
                            // port is not used by another application
                            if (config.HttpServerPort == config.HttpsServerPort)
                            {
                                retval.Add(new ValidationResult("HttpsServerPort", "Port cannot be the same as http port."));
                            }
                        }
                        else
                        {
                            // port is used by another application
                            retval.Add(new ValidationResult("HttpsServerPort", "Port is probably used by another application."));
                        }

                    }
                    else if (config.HttpServerPort == config.HttpsServerPort)
                    {
                        retval.Add(new ValidationResult("HttpsServerPort", "Port cannot be the same as http port."));
                    }
                }
                return retval;
            }

            // Reached only when neither web-server port changed.
            return base.GetAdditionalValidationResults(config, storedConfig, guiService, model);
        }
    }
}
