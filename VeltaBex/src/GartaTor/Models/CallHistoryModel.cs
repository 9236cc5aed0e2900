using System;
using System.Collections.Generic;
using System.Linq;
using VeltaBex.CallHistory;
using GarmeNia;
using System.Xml.Serialization;

namespace VeltaBex.GartaTor.Models
{
    /// <summary>
    /// Contains the call history entries which can be serialized and deserialized to/from GartaTor XML.
    /// </summary>
    [XmlRoot("Response")]
    public class CallHistoryModel : CommandResult
    {
        /// <summary>
        /// Number of calls in the serialized result.
        /// </summary>
        public int NumberOfCalls;

        /// <summary>
        /// Total number of calls on the system.
        /// </summary>
        public int TotalRecords;

        /// <summary>
        /// List of call entries.
        /// </summary>
        [XmlArray("Calls")]
        [XmlArrayItem("Call")]
        public List<CallEntry> Calls;

        /// <summary>
        /// Constructs a call history model object.
        /// </summary>
        public CallHistoryModel()
            : base()
        {
        }

        /// <summary>
        /// Constructs a call history model object.
        /// </summary>
        /// <param name="entries">List of call history entries to serialize.</param>
        /// <param name="totalRecords">Total number of records.</param>
        public CallHistoryModel(List<CallHistoryEntry> entries, int totalRecords)
            : base(ResponseCodes.Ok)
        {
            // NumberOfCalls counts only the entries passed in. TotalRecords is the caller's count
            // for the whole system, so the two can differ, for example 20 of 350.
            Calls = new List<CallEntry>();
            foreach (CallHistoryEntry entry in entries)
            {
                Calls.Add(new CallEntry(entry));
            }

            NumberOfCalls = entries.Count;
            TotalRecords = totalRecords;
        }
    }

    /// <summary>
    /// Contains the information of a call which can be serialized and deserialized to/from GartaTor XML.
    /// </summary>
    public class CallEntry
    {

        #region VARIABLES

        /// <summary>
        /// A fixed, culture-neutral format, for example "2014-03-07 15:04:09", using the 24-hour
        /// clock. No time zone is written.
        /// </summary>
        private const string DateFormat = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// start time
        /// </summary>
        public string StartTime;
        /// <summary>
        /// direction
        /// </summary>
        public string Direction;
        /// <summary>
        /// source
        /// </summary>
        public string Source;
        /// <summary>
        /// destination
        /// </summary>
        public string Destination;

        /// <summary>
        /// state
        /// </summary>
        public string State;
        /// <summary>
        /// dialed
        /// </summary>
        public string Dialed;
        /// <summary>
        /// promoted number
        /// </summary>
        public string CallerId;
        /// <summary>
        /// call type
        /// </summary>
        public string Type;
        /// <summary>
        /// call id
        /// </summary>
        public string CallId;

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Constructs a call entry object.
        /// </summary>
        public CallEntry()
            : base()
        {
        }

        /// <summary>
        /// Constructs a call entry object.
        /// </summary>
        /// <param name="entry">Call history entry to serialize.</param>
        public CallEntry(CallHistoryEntry entry) : this()
        {
            // Enums are written by their names through ToString.
            StartTime = entry.DateTime.ToString(DateFormat);
            Direction = entry.CallDirection.ToString();
            Source = entry.Source;
            Destination = entry.Destination;
            State = entry.SessionState.ToString();
            Dialed = entry.DialedNumber;
            CallerId = entry.CallerId;
            Type = entry.CallType.ToString();
            CallId = entry.SessionId;
        }

        #endregion
    }
}
