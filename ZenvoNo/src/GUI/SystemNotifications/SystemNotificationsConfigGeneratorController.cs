/*
 * Backs the form that edits system notification rules. It turns a config's destination list into
 * one newline-separated text block for the form, and splits that block back into a list on save.
 * The base class does the rest of the conversion in both directions. Saving and cancelling both
 * return to the notifications section of the preferences bar.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using VeltaBex;
using VeltaBex.GUI;
using VeltaBex.GUI.ConfigGenerator;
using VeltaBex.NotificationManager;
using GarmeNia.Settings;
using EltaTor;

namespace ZenvoNo.GUI.SystemNotifications
{
    [ControllerExport(CONTROLLER_NAME)]
    class SystemNotificationsConfigGeneratorController : BaseEntityConfigGeneratorController<SystemNotificationsConfig, SystemNotificationConfigGeneratorModel, ISystemNotificationsListGUIService>
    {
        public const string CONTROLLER_NAME = "SystemNotifications";

        public override string PostRedirectUrl
        {
            get { return "/PreferencesBar/Index?subMenu=SystemNotifications&isAjaxRequest=true"; }
        }

        public override string CancelRedirectUrl
        {
            // Cancel deliberately lands on the same page as a successful post.
            get { return PostRedirectUrl; }
        }

        public override string GetDetailsControllerName
        {
            get { return CONTROLLER_NAME; }
        }

        protected override SystemNotificationConfigGeneratorModel GetModelFromConfig(SystemNotificationsConfig config, ISystemNotificationsListGUIService guiService)
        {
            var model = base.GetModelFromConfig(config, guiService);

            // With no config or no destination list, Destinations keeps whatever value the base
            // conversion gave it.
            if (config != null && config.Destinations != null )
            {
                var sb = new System.Text.StringBuilder();
                foreach (var destination in config.Destinations)
                {
                    // AppendLine adds Environment.NewLine after every entry, so ["a","b"] becomes
                    // "a", newline, "b", newline, ending with a trailing newline.
                    sb.AppendLine(destination);
                }

                model.Destinations = sb.ToString();
            }
            

            return model;
        }

        protected override SystemNotificationsConfig GetConfigFromModel(SystemNotificationConfigGeneratorModel model, SystemNotificationsConfig storedConfig, FormCollection receivedData)
        {
            var config = base.GetConfigFromModel(model, storedConfig, receivedData);
            if (!string.IsNullOrEmpty(model.Destinations))
            {
                 // This splits only on Environment.NewLine and drops empty pieces. The trailing
                 // newline from the form and any blank lines vanish, so "a", newline, newline, "b"
                 // gives ["a","b"]. Entries are not trimmed.
                 var tmpList = model.Destinations.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                config.Destinations = new List<string>(tmpList);
            }
            else
            {
                // Null or empty text replaces the stored list with an empty one, so clearing the
                // box removes all destinations.
                config.Destinations = new List<string>();
            }
            
            return config;
        }
    }
}
