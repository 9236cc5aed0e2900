/*
 * Holds the opening hours of one weekday, set from typed values or parsed from text, with IsValid
 * telling whether the text parsed.
 */
using System;
using System.Runtime.Serialization;
using GarmeNia.Settings.Attributes;

namespace VeltaBex.Config.TimeProfiles
{
    [Serializable]
    [ConfigClass(AllField = true)]
    public class OfficeDay
    {
        private bool Valid = false;

        [DataMember]
        public DayOfWeek Day { get; set; }

        [DataMember]
        public DateTime From { get; set; }

        [DataMember]
        public DateTime To { get; set; }

        public OfficeDay()
        {
            Valid = true;
        }

        /// <summary>
        /// The day must be a DayOfWeek name such as "Monday" and the times "HH:mm" in 24-hour form
        /// such as "17:30"; a failure leaves Valid false, possibly with earlier fields already set.
        /// </summary>
        public OfficeDay(string officeHoursDay, string officeHoursTimeFrom, string officeHoursTimeTo)
        {
            try
            {
                Day = (DayOfWeek)Enum.Parse(typeof (DayOfWeek), officeHoursDay);
                From = DateTime.ParseExact(officeHoursTimeFrom, "HH:mm", null);
                To = DateTime.ParseExact(officeHoursTimeTo, "HH:mm", null);
                Valid = true;
            }
            catch (Exception)
            {Valid = false;}
        }

        public OfficeDay(DayOfWeek officeHoursDay, DateTime officeHoursTimeFrom, DateTime officeHoursTimeTo)
        {
            Day = officeHoursDay;
            From = officeHoursTimeFrom;
            To = officeHoursTimeTo;
            Valid = true;
        }

        public bool IsValid()
        {
            return Valid;
        }
    }
}
