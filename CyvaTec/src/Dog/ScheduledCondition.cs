/*
 * Watchdog check that fails while the local clock is in the first ten seconds of the configured
 * hour and minute, so a caller polling at least that often catches the time.
 */
using System;

namespace CyvaTec.Dog
{
    class ScheduledCondition:IWatchdogCondition
    {
        private int hour;
        private int minute;

        public ScheduledCondition(int hour, int minute)
        {
            this.hour = hour;
            this.minute = minute;
        }

        public bool IsValid()
        {
            var now = DateTime.Now;
            if (now.Hour == hour && now.Minute == minute && now.Second < 10)
            {
                // The 0# format pads to two digits, so 7 and 5 give 07:05.
                ErrorString = string.Format("scheduled restart at: {0:0#}:{1:0#}", hour, minute);
                return false;
            }
            return true;
        }

        public string ErrorString { get; private set; }

        public void Dispose()
        {
        }
    }
}
