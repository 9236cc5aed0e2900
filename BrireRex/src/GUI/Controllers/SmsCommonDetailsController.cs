/*
 * Builds the activity panel for SMS outside line detail pages and fixes their message type as SMS.
 * The generic parameters let the GSM modem and SMPP detail controllers share it, with GuiService
 * supplying the typed config.
 */
using System.Web.Mvc;
using PridaRa.Config;
using EltaTor;
using EltaTor.Templates.Details.Items;
using EltaTor.BreadCrumbs;
using System.ComponentModel.Composition;
using VeltaBex.GUI.MessageQueue;
using EltaTor.ExampleSolutions;
using EltaTor.Templates.Details;
using VeltaBex.GUI.ConfigGenerator;

namespace BrireRex.GUI.Controllers
{
    internal abstract class SmsCommonDetailsController<SMSDRIVERCONFIG, GUIS> : AbstractMessageOutsideLineDetailsController<SMSDRIVERCONFIG, GUIS>
        where SMSDRIVERCONFIG : ConfigDriverBase, new()
        where GUIS : class, ISmsCommonGUIService<SMSDRIVERCONFIG>
    {
        protected override ActivityModel CreateActivityModel(string id)
        {
            ActivityModel model = new ActivityModel();

            // An unknown id yields a null model rather than an empty one, and no availability
            // lookup is made.
            SMSDRIVERCONFIG driverConfig = GuiService.Get(id);
            if (driverConfig == null)
                return null;

            //Availability info
            ActivityItem item = CreateAvailabilityItem(id);
            // The availability item's "Enable" name is shown to the user as "Connected".
            if (item.Name == "Enable")
            {
                item.Text = "Connected";
            }

            model.Items.Add(item);
            return model;
        }

        protected override string DefaultMessageType
        {
            get { return "SMS"; }
        }
    }
}
