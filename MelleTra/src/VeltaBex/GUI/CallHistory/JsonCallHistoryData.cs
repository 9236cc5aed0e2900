/*
 * Flattens one CallHistoryEntry and its log entries into a data-contract object for serialization.
 * Each log entry becomes a JsonCallHistoryLogEntry. Children starts as an empty list that callers
 * can fill with nested entries, so the entries can form a tree.
 */
using System.Collections.Generic;
using Ozeki.Media.MediaHandlers;
using VeltaBex.CallHistory;
using System.Runtime.Serialization;
using System.Linq;
using Ozeki.VoIP.PBX.Session;

namespace VeltaBex.GUI.CallHistory {
    [DataContract]
    // <summary>
    // Json call history entry class
    // </summary>
    // <remarks>
    // Json Call History is used in to serialize Call History object
    // 
    // </remarks>
    public class JsonCallHistoryData {
        /// <summary>
        /// Leaves every property null, Log and Children included, unlike the other constructor.
        /// </summary>
        public JsonCallHistoryData() {

        }


        public JsonCallHistoryData(CallHistoryEntry callHistory, IEnumerable<CallHistoryLogEntry> log)
        {
            Source = callHistory.Source;
            Destination = callHistory.Destination;
            CallerId = callHistory.CallerId;
            SourceType = callHistory.SourceType;
            DestinationType = callHistory.DestinationType;
            ParentSessionId = callHistory.ParentSessionId;
            SessionId = callHistory.SessionId;
            TransferredSessionId = callHistory.TransferredSessionId;
            TransferredSessionId2 = callHistory.TransferredSessionId2;
            // ToArray reads the log sequence once, here at construction. Passing a null log makes
            // Select throw ArgumentNullException.
            Log = log.Select(item => new JsonCallHistoryLogEntry(item)).ToArray();
            // After this constructor Children is never null, even when nothing is added to it.
            Children = new List<JsonCallHistoryData>();
        }

        [DataMember]
        public string Source { get; private set; }

        [DataMember]
        public string SourceType { get; private set; }

        [DataMember]
        public string Destination { get; private set; }

        [DataMember]
        public string DestinationType { get; private set; }

        [DataMember]
        public string CallerId { get; private set; }

        [DataMember]
        public string ParentSessionId { get; private set; }

        [DataMember]
        public string SessionId { get; private set; }

        [DataMember]
        public string TransferredSessionId { get; private set; }

        [DataMember]
        public string TransferredSessionId2 { get; private set; }

        [DataMember]
        public JsonCallHistoryLogEntry[] Log { get; private set; }

        /// <summary>
        /// Exposed as a mutable list so callers can add child entries even though the setter is
        /// private.
        /// </summary>
        [DataMember]
        public List<JsonCallHistoryData> Children { get; private set; }
    }
}
