/*
 * Maps a call recording config to and from its edit form model and checks the submitted form
 * before it is saved. When loading, GetModelFromConfig fills pick lists using the extension and
 * encryption key services created in the constructor. When saving, GetConfigFromModel reads the
 * chosen IDs back out of the same label strings, so getExtensionInfoString and the split on '-'
 * must stay matched. GetAdditionalValidationResults collects per-field errors, and both save and
 * cancel redirect to the recording setup menu.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Web;
using System.Web.Mvc;
using VeltaBex.Config.CallRecording;
using VeltaBex.GUI.ConfigGenerator;
using VeltaBex.GUI.Dialplan;
using VeltaBex.GUI.EncryptionKeys;
using VeltaBex.GUI.Extension;
using EltaTor;
using EltaTor.ConfigGenerator;

namespace MelleTra.GUI.CallRecording
{
    [ControllerExport("CallRecordingConfigGenerator")]
    class CallRecordingConfigGeneratorController
            :
                    BaseEntityConfigGeneratorController<VeltaBex.Config.CallRecording.
                    CallRecordingConfig,
                    VMCallRecording,
                    ICallRecordingGuiService2>
    {
        /// <summary>
        /// Same string as the export name above; the details controller uses this constant to link
        /// back here.
        /// </summary>
        public const string ControllerName = "CallRecordingConfigGenerator";

        protected VeltaBex.GUI.IPBXGUIService PbxGuiService { get; private set; }
        protected IEncryptionKeysService EncryptionKeysService { get; private set; }

        /// <summary>
        /// Both WCF service proxies are created once per controller instance, and
        /// GetModelFromConfig depends on them being set.
        /// </summary>
        public CallRecordingConfigGeneratorController()
        {
            PbxGuiService = CreateWCFService<VeltaBex.GUI.IPBXGUIService>();
            EncryptionKeysService = CreateWCFService<IEncryptionKeysService>();
        }

        public override string GetDetailsControllerName
        {
            // Must equal CallRecordingDetailsController.ControllerName so the generator hands off
            // to that details page.
            get { return "CallRecordingDetails"; }
        }

        public override string CancelRedirectUrl
        {
            // Cancel leads to the same page as a successful save.
            get { return PostRedirectUrl; }
        }

        public override string PostRedirectUrl
        {
            // Resolves to /CallRecordingBar/Index?subMenu=Setupcallrecording&isAjaxRequest=true.
            get { return String.Format("/{0}/Index?subMenu=Setupcallrecording&isAjaxRequest=true", "CallRecordingBar"); }
        }

        protected override VMCallRecording GetModelFromConfig(VeltaBex.Config.CallRecording.CallRecordingConfig config, ICallRecordingGuiService2 guiService)
        {
            var module = base.GetModelFromConfig(config, guiService);

            #region Get and sort extensions

            // Each extension becomes a label such as "101 - X" and is added in comparer order;
            // when its Id equals the stored SpecificExtensionID, that label is also the
            // preselected value.
            var extensions = PbxGuiService.GetExtensionsByType(ExtensionType.Extension);
            extensions.Sort(new ExtensionComparer());

            foreach (var extension in extensions)
            {
                if (config.SpecificExtensionID == extension.Id)
                {
                    module.SpecificExtensionSelect = getExtensionInfoString(extension);
                }

                module.SpecificExtensionSelects.Add(getExtensionInfoString(extension));
            }

            // Outside lines get the same labels and preselection, matched against
            // SpecificOutsideLineID.
            var outsideLines = PbxGuiService.GetExtensionsByType(ExtensionType.OutsideLine);
            outsideLines.Sort(new ExtensionComparer());

            foreach (var outsideLine in outsideLines)
            {
                if (config.SpecificOutsideLineID == outsideLine.Id)
                {
                    module.SpecificOutsideLineSelect = getExtensionInfoString(outsideLine);
                }

                module.SpecificOutsideLineSelects.Add(getExtensionInfoString(outsideLine));
            }

            #endregion

            // Stored periods are copied into the week calendar so the form shows the existing
            // schedule.
            foreach (var callRecordingPeriod in config.CallRecordingPeriods)
            {
                module.WeekCalendarModel.Periods.Add(callRecordingPeriod);
            }

            //Add encryption keys
            var encryptionKeys = EncryptionKeysService.GetAllConfig();
            // Keys are added by ID, with the name as the shown text.
            foreach (var encryptionKey in encryptionKeys)
            {
                module.EncryptionKeys.Add(encryptionKey.ID, encryptionKey.Name);
            }

            // Only whole days are kept: a DeleteAfter of 36 hours shows as 1, and saving writes it
            // back as 1 day.
            module.DeletAfterDay = config.DeleteAfter.Days;

            return module;
        }

        /// <summary>
        /// GetConfigFromModel recovers the Id by taking the text before the first '-', so changing
        /// this format requires changing that parse.
        /// </summary>
        private string getExtensionInfoString(ExtensionInfo extensionInfo)
        {
            return String.Format("{0} - {1}", extensionInfo.Id, extensionInfo.DisplayType);
        }

        protected override VeltaBex.Config.CallRecording.CallRecordingConfig GetConfigFromModel(VMCallRecording model, VeltaBex.Config.CallRecording.CallRecordingConfig storedConfig, FormCollection receivedData)
        {
            var config = base.GetConfigFromModel(model, storedConfig, receivedData);

            // If anything in this block throws, the rest of the block is skipped, but DeleteAfter
            // and Enabled below are still set.
            try
            {
                // Periods are read from the posted form fields rather than the bound model and are
                // appended to the config returned by the base mapping.
                var timePeriods = WeekCalendarModelHelper.GetPeriodsFromForm(receivedData);
                foreach (var timePeriod in timePeriods)
                {
                    config.CallRecordingPeriods.Add(new CallRecordingPeriod(timePeriod.Id, timePeriod.Start,
                            timePeriod.End, timePeriod.Title));
                }

                if (!String.IsNullOrWhiteSpace(model.SpecificExtensionSelect))
                {
                    // Takes the trimmed text before the first '-', e.g. "101 - X" gives "101"; an
                    // empty selection leaves the ID as the base mapping returned it.
                    config.SpecificExtensionID = model.SpecificExtensionSelect.Split('-')[0].Trim();
                }
                if (!String.IsNullOrWhiteSpace(model.SpecificOutsideLineSelect))
                {
                    config.SpecificOutsideLineID = model.SpecificOutsideLineSelect.Split('-')[0].Trim();
                }
            }
            catch (Exception)
            {

            }

            config.DeleteAfter = new TimeSpan(model.DeletAfterDay, 0, 0, 0);
            config.Enabled = model.Enabled;
            
            return config;
        }

        /// <summary>
        /// Each failed check adds one field-keyed error; an empty list means the model passed these
        /// extra checks.
        /// </summary>
        protected override List<ValidationResult> GetAdditionalValidationResults(VeltaBex.Config.CallRecording.CallRecordingConfig config, VeltaBex.Config.CallRecording.CallRecordingConfig storedConfig, ICallRecordingGuiService2 guiService, VMCallRecording model)
        {
            var result = new List<ValidationResult>();

            bool validRecordingPath;
            try
            {
                // Valid means the path's root (for example C:\ for C:\Recordings) exists and the
                // path text contains it; a null or malformed path throws and counts as invalid.
                validRecordingPath = Directory.Exists(Directory.GetDirectoryRoot(model.RecordingPath))
                        && model.RecordingPath.Contains(Directory.GetDirectoryRoot(model.RecordingPath));
            }
            catch (Exception)
            {
                validRecordingPath = false;
            }
            if (!validRecordingPath)
            {
                result.Add(new ValidationResult("RecordingPath", "The given recording path is not valid."));
            }
            if (!String.IsNullOrWhiteSpace(model.EmailAddresses))
            {
                // Addresses are separated by ';' and each must parse as a MailAddress; an empty
                // entry, such as one after a trailing ';', fails too.
                var emails = model.EmailAddresses.Split(';');
                foreach (var email in emails)
                {
                    try
                    {
                        new System.Net.Mail.MailAddress(email);
                    }
                    catch (Exception)
                    {
                        result.Add(new ValidationResult("EmailAddresses", "One or more of the given emails are not a valid email address."));
                        // Stops at the first bad address, so the field gets only one error.
                        break;
                    }
                }
            }
            // Blank FTP and webserver fields pass; a filled one must be a well-formed relative or
            // absolute URI.
            if (!String.IsNullOrWhiteSpace(model.FTPServer) && !Uri.IsWellFormedUriString(model.FTPServer,
                                                                                          UriKind.RelativeOrAbsolute))
            {
                result.Add(new ValidationResult("FTPServer", "The given FTP server address is not a valid address."));
            }
            if (!String.IsNullOrWhiteSpace(model.WebserverAddress) &&
                !Uri.IsWellFormedUriString(model.WebserverAddress, UriKind.RelativeOrAbsolute))
            {
                result.Add(new ValidationResult("WebserverAddress", "The given Webserver server URL is not a valid URL."));
            }
            // Video recording is accepted only with the MP4 format.
            if (model.RecordVideo && model.RecordingFormat != VeltaBex.Config.CallRecording.RecordingFormat.MP4)
            {
                result.Add(new ValidationResult("RecordingFormat", "Video recording can be enabled only with MP4 format."));
            }
           

            return result;
        }
    }
}
