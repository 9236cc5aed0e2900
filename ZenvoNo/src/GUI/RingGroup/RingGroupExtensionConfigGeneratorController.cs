/*
 * Converts between a stored ring group config and the form model in both directions. Loading
 * builds the model through the base class and then fills AvailableMembers from the extension list
 * through two WCF service proxies. Saving builds the config through the base class, then appends
 * the comma-separated member fields from the posted form and decides the Enabled flag.
 * GetDetailsControllerName points back to the ring group details controller.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using ZenvoNo.GUI.SIPExtension;
using VeltaBex.Config.RingGroup;
using VeltaBex.GUI;
using VeltaBex.GUI.ConfigGenerator;
using VeltaBex.GUI.Extension;
using VeltaBex.GUI.User;
using EltaTor;

namespace ZenvoNo.GUI.RingGroup
{
    [ControllerExport(Name)]
    internal class RingGroupExtensionConfigGeneratorController : BaseExtensionConfigGeneratorController<RingingGroupConfig, RingGroupConfigGeneratorModel, IRingGroupsGUIService>
    {
        public const string Name = "RingGroupExtensionConfigGenerator";

        public override string GetDetailsControllerName
        {
            get { return RingGroupDetailsController.ControllerName; }
        }

        /// <summary>
        /// Available members are all Extension-type entries except this group itself.
        /// </summary>
        protected override RingGroupConfigGeneratorModel GetModelFromConfig(RingingGroupConfig config, IRingGroupsGUIService guiService)
        {
            RingGroupConfigGeneratorModel model = base.GetModelFromConfig(config, guiService);
            IPBXGUIService extensionGUIService = CreateWCFService<IPBXGUIService>();
            IUserGUIService userService = CreateWCFService<IUserGUIService>();
            var avaibableMembers = extensionGUIService.GetExtensionsByType(ExtensionType.Extension).Where(item => item.Id != model.ID);
            foreach (var ext in avaibableMembers)
            {
                // Any exception for one extension is swallowed, so that entry is dropped and the
                // loop continues. This covers a user lookup that fails and a duplicate id, which
                // makes Dictionary.Add throw; in that case the first label is kept.
                try
                {
                    // SIP extensions with an assigned user get the user's full name appended when
                    // one exists, as in "201 - SIP extension (full name)". All other extensions
                    // get only the id and display type.
                    if (ext.DisplayType == SIPConstants.DisplayName && !string.IsNullOrEmpty(ext.UserID))
                    {
                        UserConfig user = userService.Get(ext.UserID);
                        if (user != null && !string.IsNullOrEmpty(user.ContactDetails.FullName))
                        {
                            model.AvailableMembers.Add(ext.Id, string.Format("{0} - {1} ({2})", ext.Id, ext.DisplayType, user.ContactDetails.FullName));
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
                {
                }
            }
            // Rebuilds the dictionary in key order. The keys are compared as strings, so "100"
            // sorts before "20".
            model.AvailableMembers = model.AvailableMembers.OrderBy(entry => entry.Key).ToDictionary(pair => pair.Key, pair => pair.Value);
            return model;
        }

        protected override RingingGroupConfig GetConfigFromModel(RingGroupConfigGeneratorModel model, RingingGroupConfig storedConfig, FormCollection receivedData)
        {
            RingingGroupConfig config = base.GetConfigFromModel(model, storedConfig, receivedData);
            // The posted Members value is comma-separated. "201,202" appends "201" and "202" to
            // whatever the base produced, and "201,,202" also appends an empty entry. A null or
            // empty value adds nothing.
            if (!string.IsNullOrEmpty(receivedData["Members"]))
            {
                config.Members.AddRange(receivedData["Members"].Split(',').ToList());
            }

            if (!string.IsNullOrEmpty(receivedData["CustomMembers"]))
            {
                config.CustomMembers.AddRange(receivedData["CustomMembers"].Split(',').ToList());
            }
            // A new group, with no stored config, starts enabled. An existing group keeps its
            // stored Enabled value, so this form never changes it.
            config.Enabled = storedConfig == null || storedConfig.Enabled;
            return config;
        }
    }
}
