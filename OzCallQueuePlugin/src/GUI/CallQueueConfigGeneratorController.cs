/*
 * Backs the call queue edit form by converting between a stored config and the form model. When
 * building the model, it lists every other extension as a possible member, labelled with the
 * user's full name for SIP extensions that have one. When reading a posted form, it parses
 * comma-separated member lists, keeps earlier audio files when none were chosen, and treats a
 * missing checkbox field as false. Validation adds a size limit for both audio files on top of the
 * base checks.
 */
using OzCallQueuePlugin.GUI;
using VeltaBex;
using VeltaBex.Config.CallQueues;
using VeltaBex.GUI;
using VeltaBex.GUI.Extension;
using VeltaBex.GUI.User;
using VeltaBex.GUI.ConfigGenerator;
using EltaTor;
using EltaTor.ConfigGenerator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.IO;

namespace OzCallQueuePlugin.GUI
{
    [ControllerExport(Name)]
    public class CallQueueConfigGeneratorController : BaseExtensionConfigGeneratorController<CallQueueConfig, CallQueueConfigGeneratorModel, ICallQueueGUIService>
    {
        public const string Name = "CallQueueConfigGenerator";

        /// <summary>
        /// Names the details controller that belongs to this generator.
        /// </summary>
        public override string GetDetailsControllerName
        {
            get
            {
                return CallQueueDetailsController.ControllerName;
            }
        }
        protected override CallQueueConfigGeneratorModel GetModelFromConfig(CallQueueConfig config, ICallQueueGUIService guiService)
        {
            CallQueueConfigGeneratorModel model = base.GetModelFromConfig(config, guiService);

            // Extension and user services are created through the base class for the member
            // lookups below.
            IPBXGUIService extensionService = base.CreateWCFService<IPBXGUIService>();
            IUserGUIService userService = base.CreateWCFService<IUserGUIService>();

            //Add available members

            var extensions = extensionService.GetExtensionsByType(ExtensionType.Extension).Where(item => item.Id != model.ID);
            // The queue's own ID is filtered out so it cannot be chosen as its own member. Labels
            // read "101 - SIP extension (full name)" when the user has a full name, otherwise "101
            // - SIP extension".
            foreach (var ext in extensions)
            {
                // Any exception for one extension, such as from the user lookup, skips only that
                // entry and the rest are still listed.
                try
                {
                    if (ext.DisplayType == "SIP extension" && !string.IsNullOrEmpty(ext.UserID))
                    {
                        UserConfig user = userService.Get(ext.UserID);
                        if (user != null && !string.IsNullOrEmpty(user.ContactDetails.FullName))
                        {
                            model.AvailableMembers.Add(
                                ext.Id, 
                                string.Format("{0} - {1} ({2})", ext.Id, ext.DisplayType, user.ContactDetails.FullName));
                        }
                        else
                        {
                            model.AvailableMembers.Add(ext.Id, string.Format("{0} - {1}", ext.Id, ext.DisplayType));
                        }
                    }
                    else
                    {
                        model.AvailableMembers.Add(ext.Id, string.Format("{0} - {1}", ext.Id, ext.DisplayType));
                    }
                }
                catch
                { }
            }
            // Rebuilt ordered by ID as strings, so "1000" sorts before "200".
            model.AvailableMembers = model.AvailableMembers.OrderBy(entry => entry.Key).ToDictionary(pair => pair.Key, pair => pair.Value);
            return model;
        }

        protected override CallQueueConfig GetConfigFromModel(CallQueueConfigGeneratorModel model, CallQueueConfig storedConfig, FormCollection receivedData)
        {
            CallQueueConfig config = base.GetConfigFromModel(model, storedConfig, receivedData);

            // Get members
            if (!string.IsNullOrEmpty(receivedData["Members"]))
            {
                // Split on commas without trimming: "101,102" adds "101" and "102", but "101, 102"
                // adds " 102". Entries are appended to whatever the base config already holds.
                config.Members.AddRange(receivedData["Members"].Split(',').ToList());
            }
            // Get custom members

            if (!string.IsNullOrEmpty(receivedData["CustomMembers"]))
            {
                config.CustomMembers.AddRange(receivedData["CustomMembers"].Split(',').ToList());
            }

            // prespecified files should be kept if no new selected
            if (storedConfig != null && !string.IsNullOrEmpty(storedConfig.IntroPromptFile) && string.IsNullOrEmpty(config.IntroPromptFile))
            {
                config.IntroPromptFile = storedConfig.IntroPromptFile;
            }
            // Unlike the intro check, this also needs the model field empty, and it copies the
            // stored value even when that is empty.
            if (string.IsNullOrEmpty(model.MusicOnHoldFile) && storedConfig != null && string.IsNullOrEmpty(config.MusicOnHoldFile))
            {
                config.MusicOnHoldFile = storedConfig.MusicOnHoldFile;
            }
            // Unchecked checkboxes are absent from posted form data, so a missing field means
            // false.
            if (string.IsNullOrEmpty(receivedData["AnnouncePositionAlerting"]))
            {
                config.AnnouncePositionAlerting = false;
            }
            // New queues start enabled; edits keep the stored Enabled state.
            config.Enabled = storedConfig == null || storedConfig.Enabled;
            return config;
        }
        /// <summary>
        /// Base results come first, then one size error for each audio field whose file is too
        /// large.
        /// </summary>
        protected override List<ValidationResult> GetAdditionalValidationResults(CallQueueConfig config, CallQueueConfig storedConfig, ICallQueueGUIService guiService, CallQueueConfigGeneratorModel model)
        {
            List<ValidationResult> validationResults = new List<ValidationResult>();
            List<ValidationResult> baseValidationResults = base.GetAdditionalValidationResults(config, storedConfig, guiService, model);
            if (baseValidationResults != null)
                validationResults.AddRange(baseValidationResults);

            if (!string.IsNullOrEmpty(config.IntroPromptFile))
            {
                if (!ValidateAudioSize(config.IntroPromptFile))
                    validationResults.Add(new ValidationResult("IntroPromptFile", "Only files below 1Mb are allowed."));
            }

            if (!string.IsNullOrEmpty(config.MusicOnHoldFile))
            {
                if (!ValidateAudioSize(config.MusicOnHoldFile))
                    validationResults.Add(new ValidationResult("MusicOnHoldFile", "Only files below 1Mb are allowed."));
            }
            return validationResults;
        }

        /// <summary>
        /// The limit is 1048576 bytes (1 MiB), and a file of exactly that size passes.
        /// FileInfo.Length throws if the path does not exist.
        /// </summary>
        private static Boolean ValidateAudioSize(String audioPath)
        {
            FileInfo info = new FileInfo(audioPath);
            return info.Length <= 1048576;
        }
    }
}
