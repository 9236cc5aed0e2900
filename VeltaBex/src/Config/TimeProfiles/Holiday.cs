/*
 * Holds one excluded day, on a single year or repeating every year, and tests a given date against
 * it; only the month and day of Date are compared, while Year restricts one-off holidays.
 */
using System;
using GarmeNia.Settings.Attributes;

namespace VeltaBex.Config.TimeProfiles
{
    [Serializable]
    [ConfigClass(AllField = true)]
    public class Holiday
    {
        public enum OccuranceType
        {
            Once,
            EachYear        
        }

        private bool Valid;

        public OccuranceType Occurance { get; set; }

        public int Year { get; set; }

        public DateTime Date { get; set; }        

        public Holiday()
        {
            Valid = true;
        }

        /// <summary>
        /// "each" in any case makes the holiday yearly, otherwise the text must be a year number;
        /// the date must be "MM-dd". A parse failure is swallowed and leaves Valid false.
        /// </summary>
        public Holiday(string excludedDaysYear, string excludedDaysDate)
        {
            try
            {
                if (excludedDaysYear.ToLower() == "each")
                {
                    Occurance = OccuranceType.EachYear;
                }
                else
                {
                    Year = Int32.Parse(excludedDaysYear);
                }                

                
                Date = DateTime.ParseExact(excludedDaysDate, "MM-dd", null);
                Valid = true;
            }
            catch (Exception)
            {
                                
            }

        }

        public bool Check(DateTime currentDate)
        {
            // A Once holiday matches only in its own year; an EachYear holiday skips this test, so
            // its Year is ignored.
            if (Occurance == OccuranceType.Once && currentDate.Year != Year) return false;
            if(currentDate.Month != Date.Month || Date.Day != currentDate.Day) return false;

            return true;
        }

        public bool IsValid()
        {
            return Valid;
        }

        
    }
}
