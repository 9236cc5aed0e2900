/*
 * Reads the posted "recording_periods" strings and builds a TimePeriod from each one, returning an
 * empty list when the field is absent.
 */
using System.Collections.Generic;
using System.Web.Mvc;

namespace EltaTor.ConfigGenerator
{
    public static class WeekCalendarModelHelper
    {
        public static List<TimePeriod> GetPeriodsFromForm(FormCollection formCollection)
        {
            List<TimePeriod> periods = new List<TimePeriod>();
            var rec_period_values = formCollection.GetValue("recording_periods");
            if (rec_period_values != null)
            {
                // Assumes the raw posted value is a string array; any other type makes this cast
                // throw.
                var rec_periods = (string[])rec_period_values.RawValue;

                foreach (var rec_period in rec_periods)
                {
                    try
                    {
                        periods.Add(new TimePeriod(rec_period));
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
            return periods;
        }
    }
}
