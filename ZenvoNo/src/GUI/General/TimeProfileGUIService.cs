/*
 * Provides the time profile entity service, exposed over WCF. It also answers whether a given
 * moment falls inside one of a profile's periods.
 */
namespace ZenvoNo.GUI.General
{
    using VeltaBex.Config.TimeProfiles;
    using VeltaBex.GUI.Abstract;
    using VeltaBex;
    using VeltaBex.TimeProfiles;
    using GarmeNia.WCF;
    using EltaTor;
    using EltaTor.Templates.CategoryList;
    using EltaTor.Templates.Grid;
    using EltaTor.ConfigGenerator;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;

    [WCFService(typeof (TimeProfileGUIService), typeof (ITimeProfileGUIService))]
    [Export(typeof (ITimeProfileGUIService))]
    internal class TimeProfileGUIService : EntityConfigGUIService<TimeProfile, ITimeProfileConfigStore>,
                                           ITimeProfileGUIService
    {
        public override string GetDisplayName()
        {
            return "Time profile";
        }

        /// <summary>
        /// Returns true only when the profile with this ID has a period whose start and end are
        /// both on the check date's weekday and whose time-of-day range contains it, bounds
        /// included. For example, a Monday 09:00 to 17:00 period matches Monday 17:00:00 but not
        /// Tuesday 10:00. An unknown ID, an unparsable date or any exception gives false. A period
        /// whose start and end fall on different weekdays never matches.
        /// </summary>
        public bool CheckTimeProfileFromString(string ruleTimeProfile, string checkDate)
        {
            try
            {
                List<TimeProfile> profiles = GetAllConfig();
                TimeProfile profile = profiles.FirstOrDefault(p => p.ID == ruleTimeProfile);

                if (profile == null)
                {
                    return false;
                }

                // Parsed with the current culture, so the string must use that culture's date
                // format.
                DateTime currentTime = DateTime.Parse(checkDate);
                var currentTs = new TimeSpan(currentTime.Hour, currentTime.Minute, currentTime.Second);
                foreach (TimePeriod timePeriod in profile.Periods)
                {
                    if (timePeriod.Start.DayOfWeek == currentTime.DayOfWeek
                        && timePeriod.End.DayOfWeek == currentTime.DayOfWeek)
                    {
                        var startTs = new TimeSpan(timePeriod.Start.Hour, timePeriod.Start.Minute,
                                                   timePeriod.Start.Second);
                        var endTs = new TimeSpan(timePeriod.End.Hour, timePeriod.End.Minute,
                                                 timePeriod.End.Second);

                        if (TimeSpan.Compare(startTs, currentTs) <= 0
                            && TimeSpan.Compare(currentTs, endTs) <= 0)
                        {
                            return true;
                        }
                    }
                }
            }
            catch
            {
            }

            return false;
        }

        public bool CheckTimeProfileFromDate(string ruleTimeProfile, DateTime checkDate)
        {
            // Formats the date with the current culture and parses it back; seconds survive but
            // fractions of a second are dropped.
            return this.CheckTimeProfileFromString(ruleTimeProfile, checkDate.ToString());
        }
    }
}
