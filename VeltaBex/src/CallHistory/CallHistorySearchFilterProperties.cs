/*
 * Holds the call history grid's search fields and their defaults: newest first, every session
 * state, a date window ending today, and fields combined with Or. The date getters turn blank
 * bounds into null, and the reset restores the constructor's defaults.
 */
using System;
using EltaTor.Templates.Grid;
using EltaTor.Templates.Grid.Data;

namespace VeltaBex.CallHistory {
	public class CallHistorySearchFilterProperties : GridFilterProperties {
		public CallHistorySearchFilterProperties() {
			OrderDirection = OrderDirection.Descending;
			SessionState = "All";
			// The default window covers 14 whole days before today through the end of today.
			DateTimeFrom = DateTime.Today.Subtract(new TimeSpan(14, 0, 0, 0)).ToString("yyyy-MM-dd 00:00:00");
			DateTimeTo = DateTime.Today.ToString("yyyy-MM-dd 23:59:59");
			SearchMode = SearchMode.Or;
		}

        public CallHistorySearch Search { get; set; }
        public string General { get; set; }
        public string Source { get; set; }
        public string Caller { get; set; }
        public string Callee { get; set; }
        public string Destination { get; set; }
		public string SessionState { get; set; }
		/// <summary>
		/// Both bounds are kept as text in "yyyy-MM-dd HH:mm:ss" form rather than as DateTime
		/// values, built from the local current day.
		/// </summary>
		public string DateTimeFrom { get; set; }
		public string DateTimeTo { get; set; }

        public string GetFromDateTime() {
            // An empty string and null both come back as null, so a caller has only one case to
            // test for a missing bound.
            if (!string.IsNullOrEmpty(DateTimeFrom)) return DateTimeFrom;
            return null;
        }

        public string GetToDateTime() {
            if (!string.IsNullOrEmpty(DateTimeTo)) return DateTimeTo;
            return null;
        }

	    /// <summary>
	    /// Must give the same defaults as the constructor, so that a reset matches a fresh filter.
	    /// </summary>
	    public override void ResetInheritedProperties() {
			General = null;
			Caller = null;
			Callee = null;
			Source = null;
			DateTimeFrom = DateTime.Today.Subtract(new TimeSpan(14, 0, 0, 0)).ToString("yyyy-MM-dd 00:00:00");
			DateTimeTo = DateTime.Today.ToString("yyyy-MM-dd 23:59:59");
			Destination = null;
			SessionState = "All";
			SearchMode = SearchMode.Or;
	    }
	}
}
