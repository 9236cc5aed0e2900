/*
 * Converts VeltaBex call history records into entries whose fields are all strings, and wraps them
 * with a total record count as event arguments. CallHistoryInfo passes each source record through
 * the CallHistoryEntry constructor, which formats the timestamp and talk duration, turns state and
 * direction into names, and copies the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelneZa.Info.CallHistory
{
    class CallHistoryEntry
    {
        public string StartTime
        {
            get; private set;
        }

        public string Source
        {
            get; private set;
        }

        public string SourceType
        {
            get; private set;
        }

        public string CallerID
        {
            get; private set;
        }

        public string DialedNumber
        {
            get; private set;
        }

        public string ModifiedDialedNumber
        {
            get; private set;
        }

        public string Destination
        {
            get; private set;
        }

        public string DestinationType
        {
            get; private set;
        }

        public string Duration
        {
            get; private set;
        }

        public string CallState
        {
            get; private set;
        }

        public string Direction
        {
            get; private set;
        }

        public string RecordingPath
        {
            get; private set;
        }

        public string SessionId
        {
            get; private set;
        }

        public string MasterSessionId
        {
            get; private set;
        }

        public CallHistoryEntry(VeltaBex.CallHistory.CallHistoryEntry entry)
        {
            // Uses a 24-hour clock with zero-padded fields, so five past two in the afternoon
            // gives hour 14 and minute 05.
            StartTime = entry.DateTime.ToString("yyyy-MM-dd HH:mm:ss");
            Source = entry.Source;
            SourceType = entry.SourceType;
            CallerID = entry.CallerId;
            DialedNumber = entry.DialedNumber;
            ModifiedDialedNumber = entry.ModifiedDialedNumber;
            Destination = entry.Destination;
            DestinationType = entry.DestinationType;
            // The hh specifier shows only the TimeSpan's hours component, so 1 day 2 hours 3
            // minutes 4 seconds yields "02:03:04"; backslashes escape the colons.
            Duration = entry.TalkDuration.ToString(@"hh\:mm\:ss");
            // Stores enum member names rather than numeric values.
            CallState = entry.SessionState.ToString();
            Direction = entry.CallDirection.ToString();
            SessionId = entry.SessionId;
            MasterSessionId = entry.MasterSessionId;
            RecordingPath = entry.RecordingPath;
        }

        /// <summary>
        /// Leaves every property null.
        /// </summary>
        public CallHistoryEntry()
        {
        }
    }

    class CallHistoryInfo : EventArgs
    {
        public int TotalRecords { get; private set; }

        public List<CallHistoryEntry> CallHistoryEntries { get; private set; }

        public CallHistoryInfo(IEnumerable<VeltaBex.CallHistory.CallHistoryEntry> callHistoryEntries, int totalRecords)
        {
            // Maps records in their original order; totalRecords is kept as given and is not
            // checked against the list length.
            CallHistoryEntries = new List<CallHistoryEntry>(callHistoryEntries.Select(
                entry => new CallHistoryEntry(entry)));
            TotalRecords = totalRecords;
        }
    }
}
