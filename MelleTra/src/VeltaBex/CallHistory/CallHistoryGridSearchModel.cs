/*
 * Search form model for the call history grid. The constructor fills the call-state choices with
 * "All" followed by every SessionState enum name. It defaults the range from midnight fourteen
 * days before today to 23:59:59 today. Both dates are held as strings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Ozeki.VoIP.PBX.Session;
namespace VeltaBex.CallHistory
{
    public class CallHistoryGridSearchModel
    {
        public CallHistoryGridSearchModel()
        {
            SessionState = new List<string>();
            SessionState.Add("All");
            foreach (SessionState state in Enum.GetValues(typeof(SessionState)))
            {
                SessionState.Add(state.ToString());
            }
            // The time part is written as literal text in the format string, so the value reads as
            // the start of the day.
            DateTimeFrom = DateTime.Today.Subtract(new TimeSpan(14, 0, 0, 0)).ToString("yyyy-MM-dd 00:00:00");
            DateTimeTo = DateTime.Today.ToString("yyyy-MM-dd 23:59:59");
        }

        [Display(Name = "General")]
        public string AdvancedGeneral { get; set; }

        public string Source { get; set; }
        public string Caller { get; set; }
        public string Callee { get; set; }
        public string Destination { get; set; }

        [Display(Name = "Call state")]
        [DataType("ComboBox")]
        public List<string> SessionState { get; set; }

        [Display(Name = "From")]
        public string DateTimeFrom { get; set; }
        [Display(Name = "To")]
        public string DateTimeTo { get; set; }
    }
}
