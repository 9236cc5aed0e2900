/*
 * Backs the time profile create and edit pages. The controller turns a stored time profile into a
 * form model and copies its periods into a week calendar. On post, it turns the form back into a
 * profile whose periods are rebuilt from the posted fields. The model's constructors set the page
 * header and the calendar's labels for new events. The profile constructor also fills the
 * configure link that the time profile grid shows.
 */
namespace ZenvoNo.GUI.General
{
    using VeltaBex.Config.TimeProfiles;
    using VeltaBex.GUI.ConfigGenerator;
    using VeltaBex.TimeProfiles;
    using EltaTor;
    using EltaTor.ConfigGenerator;
    using EltaTor.ConfigGenerator.Attributes;
    using EltaTor.Templates.Grid;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;
    using System.Web.Mvc;

    [ControllerExport("TimeProfileConfigGenerator")]
    internal class TimeProfileConfigGeneratorController :
        BaseEntityConfigGeneratorController<TimeProfile, TimeProfileGeneratorModel, ITimeProfileGUIService>
    {
        /// <summary>
        /// The configure and add links built by the model and the grid use this as the controller
        /// name, so it must match the ControllerExport name.
        /// </summary>
        public const string Name = "TimeProfileConfigGenerator";

        #region Properties

        public override string GetDetailsControllerName
        {
            get { return Name; }
        }

        public override string PostRedirectUrl
        {
            // After saving, returns to the time profiles submenu of the preferences bar;
            // cancelling goes to the same place.
            get { return "/PreferencesBar/Index?subMenu=TimeProfiles&isAjaxRequest=true"; }
        }

        public override string CancelRedirectUrl
        {
            get { return this.PostRedirectUrl; }
        }

        #endregion

        protected override TimeProfileGeneratorModel GetModelFromConfig(TimeProfile config,
                                                                        ITimeProfileGUIService guiService)
        {
            TimeProfileGeneratorModel result = base.GetModelFromConfig(config, guiService);
            // Each stored period is appended to the calendar that the model holds, so the page
            // shows the profile's existing periods in stored order.
            foreach (TimePeriod timePeriod in config.Periods)
            {
                result.WeekCalendarModel.Periods.Add(timePeriod);
            }
            return result;
        }

        protected override TimeProfile GetConfigFromModel(TimeProfileGeneratorModel model, TimeProfile storedConfig,
                                                          FormCollection receivedData)
        {
            TimeProfile result = base.GetConfigFromModel(model, storedConfig, receivedData);
            // Periods are not taken from model binding; the whole list is replaced by the periods
            // read from the posted form data.
            result.Periods = WeekCalendarModelHelper.GetPeriodsFromForm(receivedData);
            return result;
        }
    }

    internal class TimeProfileGeneratorModel : IGridControlItem, IConfigModel
    {
        #region Constructors

        public TimeProfileGeneratorModel()
        {
            this.Header = new ConfigHeader("New time profile", null);
            this.WeekCalendarModel = new WeekCalendarModel
                                         {
                                             NewEventTitle = "New time period",
                                             NewEventName = "Time period"
                                         };
        }

        public TimeProfileGeneratorModel(TimeProfile profile)
            : this()
        {
            this.ID = profile.ID;
            this.ProfileName = profile.ProfileName;
            this.Description = profile.Description;
            this.ConfigureLink = new ActionLink("Configure", "Index", TimeProfileConfigGeneratorController.Name,
                                                new {id = profile.ID});
            this.Header = new ConfigHeader("Edit time profile: " + profile.ProfileName, null);
        }

        #endregion

        [ScaffoldColumn(true)]
        public ConfigHeader Header { get; set; }

        [Required]
        [Group("Profile settings")]
        [Display(Name = "Profile name")]
        [DataMember]
        public string ProfileName { get; set; }

        [DataMember]
        [Display(Name = "Description")]
        public string Description { get; set; }


        [Group("Time intervals")]
        [DataType("WeekCalendar")]
        [Page("Periods")]
        public WeekCalendarModel WeekCalendarModel { get; set; }


        [DataType("Hidden")]
        public string ID { get; private set; }

        [ScaffoldColumn(true)]
        public ActionLink ConfigureLink { get; set; }
    }
}
