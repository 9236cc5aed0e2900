/*
 * Edit-form controller for webphone connections: it converts a stored WebphoneConfig to the form
 * model and back, validates uploaded images and the port settings, and applies port changes to the
 * web server configuration. GetAdditionalValidationResults and GetAdditionalActions both go
 * through GetPortValidationResults. That method does its work once per controller instance and
 * caches the outcome in two fields, so whichever caller runs first checks and applies the ports
 * and the other only reads the cached result. When ports change with no port errors,
 * GetAdditionalActions returns a script path instead of the base action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EltaTor;
using GarmeNia.Settings;
using VeltaBex.GUI.Extension;
using VeltaBex;
using GarmeNia.WCF;
using GarmeNia;
using System.Web.Mvc;
using VeltaBex.GUI.ConfigGenerator;
using EltaTor.ConfigGenerator;
using VelneZa.Config;
using EltaTor.ConfigGenerator.Attributes;
using VeltaBex.GUI.Abstract;
using System.Drawing;
using Jint;
using VeltaBex.GUI;
using System.IO;
using Microsoft.Win32;
using System.Drawing.Imaging;
    
namespace VelneZa.GUI.ConfigForms.Webphone
{
    [ControllerExport("WebphoneExtensionConfigGenerator")]
    class WebphoneExtensionConfigGeneratorController : BaseExtensionConfigGeneratorController<WebphoneConfig, WebphoneConfigGeneratorModel, IWebphoneGUIService>
    {
        public const string Name = "WebphoneExtensionConfigGenerator";
        /// <summary>
        /// Null until the first port validation; after that, every later call on this instance
        /// returns it as is.
        /// </summary>
        private List<ValidationResult> results;
        /// <summary>
        /// Whether the first port validation changed the port setup; handed back together with the
        /// cached results.
        /// </summary>
        private bool _portIsModified = false;

        public override string GetDetailsControllerName
        {
            get { return "WebphoneDetails"; }
        }

        /// <summary>
        /// Asks the PBX GUI service to restart its web server and returns no content.
        /// </summary>
        public ActionResult RestartGUIService()
        {
            var gui = CreateWCFService<IPBXGUIService>();
            gui.RestartWebServer();
            return new EmptyResult();
        }

        /// <summary>
        /// Builds on the base model, lists every InputField value as a choice and marks the
        /// config's stored fields as selected.
        /// </summary>
        protected override WebphoneConfigGeneratorModel GetModelFromConfig(WebphoneConfig config, IWebphoneGUIService guiService)
        {
            WebphoneConfigGeneratorModel model = base.GetModelFromConfig(config, guiService);

            foreach (object item in Enum.GetValues(typeof(InputField)))
            {
                model.InputFields.Add((InputField)item);
            }

            foreach (var item in config.InputFields)
            {
                model.CurrentInputFields.Add(item);
            }

            // Any Webphone-specific port turns OverrideHTTP on. HTTPServerPort first takes the
            // plain HTTP port and is then overwritten by a secured port if one exists, so ports
            // 8080 (HTTP) and 8443 (HTTPS) show as "8443" with HTTPSEnabled set.
            var gui = CreateWCFService<IPBXGUIService>();
            var usedPorts = gui.GetUsedPorts("Webphone");
            if (usedPorts.Count != 0)
            {

                model.OverrideHTTP = true;

                var httpPort = usedPorts.FirstOrDefault(item => !item.IsSecured);
                if (httpPort != null)
                {
                    model.HTTPServerPort = httpPort.Port.ToString();
                    model.OverrideHTTP = true;
                }

                var httpsPort = usedPorts.FirstOrDefault(item => item.IsSecured);
                if (httpsPort != null)
                {
                    model.HTTPSEnabled = true;
                    model.HTTPServerPort = httpsPort.Port.ToString();
                }
            }

            // An empty online image or the built-in online banner path counts as the built-in
            // image, matching the path GetConfigFromModel writes for that choice; the config's
            // image paths are then cleared.
            if (String.IsNullOrEmpty(model.WebsiteUrlOnline) || model.WebsiteUrlOnline == "DllResources/VelneZa/GUI/Content/live_help_banner_v4_online.png")
            {
                model.WebphoneImageType = ImageType.BuiltIn;
                config.WebsiteUrlOffline = null;
                config.WebsiteUrlOnline = null;
            }
            else
            {
                model.WebphoneImageType = ImageType.Custom;
            }

            // Only a true stored value is copied; otherwise the model keeps the value it already
            // had.
            if (config.DoNotDisplayOfflineImage)
            {
                model.DoNotDisplayOfflineImage = config.DoNotDisplayOfflineImage;
            }

            return model;
        }

        /// <summary>
        /// Starts from the base conversion and adds the posted selections, the enabled flag, the
        /// image paths and the offline-image flag.
        /// </summary>
        protected override WebphoneConfig GetConfigFromModel(WebphoneConfigGeneratorModel model, WebphoneConfig storedConfig, FormCollection receivedData)
        {
            WebphoneConfig config = base.GetConfigFromModel(model, storedConfig, receivedData);

            // The checklist posts its selection as one comma-separated string, such as
            // "Name,Email". That string replaces the model's list, and each item is then appended
            // to config.InputFields.
            if (!String.IsNullOrEmpty(receivedData["CurrentInputFields"]))
            {
                model.CurrentInputFields = receivedData["CurrentInputFields"].Split(',').ToList();
            }

            if (model.CurrentInputFields != null)
            {
                foreach (var item in model.CurrentInputFields)
                {
                    config.InputFields.Add(item);
                }
            }

            // A new connection starts enabled; an existing one keeps its stored flag, since the
            // model has no enabled field.
            config.Enabled = storedConfig == null || storedConfig.Enabled;


            // With a custom image and no new upload, each stored path is kept separately; with the
            // built-in choice both paths are set to the bundled banners.
            if (model.WebphoneImageType == ImageType.Custom)
            {
                if (!string.IsNullOrEmpty(storedConfig?.WebsiteUrlOffline) && string.IsNullOrEmpty(model.WebsiteUrlOffline))
                {
                    config.WebsiteUrlOffline = storedConfig.WebsiteUrlOffline;
                }

                if (!string.IsNullOrEmpty(storedConfig?.WebsiteUrlOnline) && string.IsNullOrEmpty(model.WebsiteUrlOnline))
                {
                    config.WebsiteUrlOnline = storedConfig.WebsiteUrlOnline;
                }
            }
            else
            {
                config.WebsiteUrlOffline = "DllResources/VelneZa/GUI/Content/live_help_banner_v4_not_online.png";
                config.WebsiteUrlOnline = "DllResources/VelneZa/GUI/Content/live_help_banner_v4_online.png";
            }

            // An unchecked box sends no key, so an absent key means false. The built-in image
            // disables the box, so then the stored value stays.
            if (receivedData.AllKeys.Contains("DoNotDisplayOfflineImage"))

            {
                config.DoNotDisplayOfflineImage = true;
            }
            else if (storedConfig != null && model.WebphoneImageType == ImageType.BuiltIn)
            {
                config.DoNotDisplayOfflineImage = storedConfig.DoNotDisplayOfflineImage;
            }

            return config;
        }
        
        /// <summary>
        /// Images and ports are always checked.
        /// </summary>
        protected override List<ValidationResult> GetAdditionalValidationResults(WebphoneConfig config, WebphoneConfig storedConfig, IWebphoneGUIService guiService, WebphoneConfigGeneratorModel model)
        {
            // An image path is checked only when it is set. The port check's modified flag is not
            // used here; GetAdditionalActions reads it later from the cache.
            var result = new List<ValidationResult>();

            if (!string.IsNullOrEmpty(config.WebsiteUrlOffline) && !ValidateImage(config.WebsiteUrlOffline))
                result.Add(new ValidationResult("WebsiteUrlOffline", "Only .png image files below 1Mb are allowed."));
            if (!string.IsNullOrEmpty(config.WebsiteUrlOnline) && !ValidateImage(config.WebsiteUrlOnline))
                result.Add(new ValidationResult("WebsiteUrlOnline", "Only .png image files below 1Mb are allowed."));

            bool portIsModified;
            result.AddRange(GetPortValidationResults(config, guiService, model, out portIsModified));

            return result;
        }

        private List<ValidationResult> GetPortValidationResults(WebphoneConfig config, IWebphoneGUIService guiService, WebphoneConfigGeneratorModel model, out bool portIsModified)
        {
            // Returns the cached outcome of the first call, so ports are checked and
            // SetHTTPConfiguration is called at most once per instance.
            if (results != null)
            {
                portIsModified = _portIsModified;

                return results;
            }

            results = new List<ValidationResult>();
            var httpConfiguration = new HttpConfiguration
            {
                HttpsEnabled = model.HTTPSEnabled,
                OverrideHTTP = model.OverrideHTTP
            };

            // The single port field goes to HttpsServerPort or HttpServerPort depending on
            // HTTPSEnabled, and the other stays at its default. Text that does not parse leaves 0,
            // which the range checks below reject; for example, "abc" gives "must be between 1 and
            // 65535".
            if (!string.IsNullOrEmpty(model.HTTPServerPort))
            {
                int port;
                int.TryParse(model.HTTPServerPort, out port);
                if (model.HTTPSEnabled)
                {
                    httpConfiguration.HttpsServerPort = port;
                }
                else
                {
                    httpConfiguration.HttpServerPort = port;
                }
            }

            //Stored port check 
            var pbxGuiService = CreateWCFService<IPBXGUIService>();
            portIsModified = false;
            if (httpConfiguration.OverrideHTTP)
            {
                // Plain HTTP path: the port must be in range, and a port the web server does not
                // already use must be free on the machine. A port already used as HTTPS is
                // rejected, while one already used as HTTP is accepted without counting as a
                // change.
                if (!httpConfiguration.HttpsEnabled)
                {
                    if (httpConfiguration.HttpServerPort < 1 || httpConfiguration.HttpServerPort > 65535)
                    {
                        results.Add(new ValidationResult("HTTPServerPort", "The field HttpServerPort must be between 1 and 65535."));
                        portIsModified = false;
                    }
                    else
                    {
                        var usedPorts = pbxGuiService.GetAllUsedPorts();
                        var portUsedByUs = usedPorts.FirstOrDefault(usPort => usPort.Port == httpConfiguration.HttpServerPort);

                        if (portUsedByUs == null)
                        {
                            if (pbxGuiService.PortIsAvailable(httpConfiguration.HttpServerPort))
                            {
                                if (httpConfiguration.HttpsEnabled && httpConfiguration.HttpServerPort == httpConfiguration.HttpsServerPort)
                                {
                                    results.Add(new ValidationResult("HTTPServerPort", "Port cannot be the same as https port."));

                                    portIsModified = false;
                                }
                                else
                                {
                                    portIsModified = true;
                                }
                            }
                            else
                            {
                                portIsModified = false;
                                results.Add(new ValidationResult("HTTPServerPort", "Port is probably used by another application."));
                            }
                        }
                        else if (portUsedByUs.IsSecured)
                        {
                            portIsModified = false;
                            results.Add(new ValidationResult("HTTPServerPort", "Port is used by the web server as https port."));
                        }
                    }
                }


                // Any HTTP error ends validation here, before the HTTPS checks and before anything
                // is applied.
                if (results.Count != 0)
                {
                    return results;
                }

                if (httpConfiguration.HttpsEnabled)
                {
                    // Errors for the HTTPS port are reported under HTTPServerPort because the form
                    // has only that one port field.
                    if (httpConfiguration.HttpsServerPort < 1 || httpConfiguration.HttpsServerPort > 65535)
                    {
                        results.Add(new ValidationResult("HTTPServerPort", "The field HttpsServerPort must be between 1 and 65535."));

                        _portIsModified = portIsModified;

                        return results;
                    }

                    // Mirrors the HTTP path: a port unknown to the web server must be free, a port
                    // it already uses as HTTP is rejected, and one it already uses as HTTPS is
                    // accepted without counting as a change.
                    var usedPorts = pbxGuiService.GetAllUsedPorts();
                    var portUsedByUs = usedPorts.FirstOrDefault(usPort => usPort.Port == httpConfiguration.HttpsServerPort);
                    if (portUsedByUs == null)
                    {
                        if (pbxGuiService.PortIsAvailable(httpConfiguration.HttpsServerPort))
                        {
                            if (httpConfiguration.HttpServerPort == httpConfiguration.HttpsServerPort)
                            {
                                results.Add(new ValidationResult("HTTPServerPort", "Port cannot be the same as http port."));
                                portIsModified = false;
                            }
                            else
                            {
                                portIsModified = true;
                            }
                        }
                        else
                        {
                            portIsModified = false;
                            results.Add(new ValidationResult("HTTPServerPort", "Port is probably used by another application."));
                        }
                    }
                    else if (!portUsedByUs.IsSecured)
                    {
                        portIsModified = false;
                        results.Add(new ValidationResult("HTTPServerPort", "Port is used by the web server as http port."));
                    }
                }
            }
            else
            {
                // With the override off, existing Webphone-specific ports count as a change, so
                // SetHTTPConfiguration below receives null.
                var usedPorts = pbxGuiService.GetUsedPorts("Webphone");
                if (usedPorts.Count != 0)
                {
                    portIsModified = true;
                }
            }

            // The new configuration is applied here, during validation, whatever image results the
            // caller adds.
            if (portIsModified)
            {
                guiService.SetHTTPConfiguration(httpConfiguration.OverrideHTTP ? httpConfiguration : null);
            }

            _portIsModified = portIsModified;

            return results;
        }

        /// <summary>
        /// Only with the override on can a port change produce the portsChanged script. The port
        /// check reuses the cached result when validation has already run, and any port error or
        /// unchanged port falls back to the base action.
        /// </summary>
        protected override string GetAdditionalActions(WebphoneConfig config, WebphoneConfig storedConfig, IWebphoneGUIService guiService, WebphoneConfigGeneratorModel model)
        {
            if (model.OverrideHTTP)
            {
                bool portIsModified;
                var validationResults = GetPortValidationResults(config, guiService, model, out portIsModified);

                if (portIsModified && validationResults.Count == 0)
                {
                    return "DllResources/VelneZa/GUI/Scripts/portsChanged.js";
                }
            }

            return base.GetAdditionalActions(config, storedConfig, guiService, model);
        }

        /// <summary>
        /// Returns false for files over 1 MiB (1048576 bytes), for content that does not decode as
        /// a PNG image, and for any exception while opening or decoding; a null stream from
        /// UploadUtility.Open passes.
        /// </summary>
        private bool ValidateImage(string imagePath)
        {
            try
            {
                using (Stream stream = UploadUtility.Open(imagePath))
                {
                    if (stream != null)
                    {
                        if (stream.Length > 1024 * 1024)
                        {
                            return false;
                        }
                        Image image = Image.FromStream(stream);
                        using (image)
                        {
                            if (!image.RawFormat.Equals(ImageFormat.Png))
                            {
                                return false;
                            }
                        }
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
