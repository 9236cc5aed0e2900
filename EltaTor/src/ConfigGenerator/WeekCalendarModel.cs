/*
 * View model for a week calendar form, holding the chosen periods (empty, not null, at first) plus
 * default description and new-event labels.
 */
using System.Collections.Generic;

namespace EltaTor.ConfigGenerator
{
    public class WeekCalendarModel
    {
        public List<TimePeriod> Periods { get; set; }
        public string Description { get; set; }
        public string NewEventTitle { get; set; }
        public string NewEventName { get; set; }

        public WeekCalendarModel()
        {
            Description = "Specify the time intervals.";
            Periods = new List<TimePeriod>();
            NewEventTitle = "New event";
            NewEventName = "New event";
        }
    }
}
