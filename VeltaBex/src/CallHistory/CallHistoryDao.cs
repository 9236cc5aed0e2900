/*
 * Stores call records in MongoDB and attaches log lines to them, keyed by session ID.
 * Save(CallHistoryEntry) creates a record or refreshes an existing one. Save(CallHistoryLogEntry)
 * appends a line to a record that already exists. The constructor builds indexes and, once per
 * process, moves any documents in a separate CallHistoryLogEntry collection into those records.
 * TrimTables keeps only the newest 1000 records. CallHistorySearch holds filter values and
 * round-trips them through a "Key=value;" string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using log4net;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using MongoDB.Driver;
using MongoDB.Driver.Builders;
using MongoDB.Driver.Linq;
using GarmeNia.DAO;
using GarmeNia.Util.Log;

namespace VeltaBex.CallHistory {
    public class CallHistoryDao: Dao<CallHistoryEntry> {
        /// <summary>
        /// Set to 1 by the first migration attempt in the process; static, so later DAO instances
        /// skip the migration.
        /// </summary>
        private static int initialized = 0;
        /// <summary>
        /// Static lock shared by every instance, so the lookup-then-save in both Save overloads
        /// cannot interleave between DAOs in this process.
        /// </summary>
        private static object sync = new object();

        int entryLimit = 1000;
        /// <summary>
        /// Runs on every construction, so EnsureIndex repeats each time and leaves existing indexes
        /// in place; only the migration is guarded to run once.
        /// </summary>
        public CallHistoryDao() {
            InvokeOnDb(delegate {
                var collection = GetCollection();
                collection.EnsureIndex(
                    new IndexKeysBuilder().Descending("DateTime"), 
                    IndexOptions.SetUnique(false));
                collection.EnsureIndex(
                    new IndexKeysBuilder().Hashed("SessionId"));
                collection.EnsureIndex(
                    new IndexKeysBuilder().Hashed("MasterSessionId"));
                collection.EnsureIndex(
                    new IndexKeysBuilder().Hashed("Source"));
                collection.EnsureIndex(
                    new IndexKeysBuilder().Hashed("Destination"));
            });

            ClearCallHistoryLogEntryTable();
        }

        /// <summary>
        /// Returns the first record whose SessionId matches, or null when none does.
        /// </summary>
        public CallHistoryEntry GetCallHistoryEntryBySessionId(string sessionId) {
            return GetAll().Where((item) => item.SessionId == sessionId).FirstOrDefault();
        }

        /// <summary>
        /// Upsert by session ID. On an existing record only SessionState, TalkDuration and
        /// RecordingPath are copied. Its first-save DateTime, party fields and stored LogEntries
        /// survive, so a later save whose new entry has an empty LogEntries list does not wipe
        /// lines already appended.
        /// </summary>
        public override void Save(CallHistoryEntry callHistoryEntry) {
            lock (sync) {
                var dbCallHistoryEntry = GetCallHistoryEntryBySessionId(callHistoryEntry.SessionId);

                if (dbCallHistoryEntry != null) { //Update entry
                    dbCallHistoryEntry.SessionState = callHistoryEntry.SessionState;
                    dbCallHistoryEntry.TalkDuration = callHistoryEntry.TalkDuration;
                    dbCallHistoryEntry.RecordingPath = callHistoryEntry.RecordingPath;
                    base.Save(dbCallHistoryEntry);
                } else { // Create new entry
                    base.Save(callHistoryEntry);
                }
            }
        }

        /// <summary>
        /// Appends the line to the record whose SessionId equals CallId and saves the whole record.
        /// Lines for a session with no record are discarded, so the record must be saved first. A
        /// null LogEntries list, as left by the six-argument constructor, is created here.
        /// </summary>
        public void Save(CallHistoryLogEntry logEntry) {
            lock (sync) {
                var dbCallHistoryEntry = GetCallHistoryEntryBySessionId(logEntry.CallId);
                                                
                if (dbCallHistoryEntry == null)
                    return; // we cannot handle call history entry is missing

                if (dbCallHistoryEntry.LogEntries == null)
                    dbCallHistoryEntry.LogEntries = new List<CallHistoryLogEntry>();
                dbCallHistoryEntry.LogEntries.Add(logEntry);

                base.Save(dbCallHistoryEntry);
            }
        }

        /// <summary>
        /// Interlocked.Exchange flips the static flag atomically, so even concurrent constructors
        /// migrate at most once per process, and a failed attempt is not retried. Errors inside are
        /// written to the console and swallowed.
        /// </summary>
        private void ClearCallHistoryLogEntryTable() {
            if (Interlocked.Exchange(ref initialized, 1) != 0)
                return;
            
            InvokeOnDb(delegate {
                try {
                    MongoCollection<BsonDocument> bsonCollection = Repository.GetCollection("CallHistoryLogEntry");

                    if (bsonCollection == null || bsonCollection.Count() == 0) {
                        return; // There is nothing to migrate
                    }

                    IQueryable<CallHistoryLogEntry> items = bsonCollection.AsQueryable<CallHistoryLogEntry>();

                    // Save every log entry into call history
                    foreach (CallHistoryLogEntry item in items) {
                        // Each line goes through the log-entry Save overload, taking the lock per
                        // item; lines with no matching record are lost once the collection is
                        // dropped.
                        Save(item);
                    }

                    // Drop callhistorylogentry table
                    bsonCollection.Drop();
                } catch (Exception e) {
                    Console.WriteLine("Error during CallHistoryLogEntry table clearing: {0}", e.Message);   
                }
            });
        }

        /// <summary>
        /// Nothing happens at or below entryLimit. With 1005 records, sorting newest first and
        /// skipping 1000 leaves the 5 oldest, which are deleted with their packet-log folders.
        /// </summary>
        public void TrimTables() {
            var packetLogPath = LogPathHelper.GetPacketLogPath();
            InvokeOnDb(delegate {
                if (entryLimit < Count()) {

                    var entry =
                        this.GetAll()
                          .OrderByDescending((x) => x.DateTime)
                          .Skip(entryLimit).ToList();

                    foreach (var call in entry) {
                        try {
                            // Files are deleted first because DirectoryInfo.Delete() without the
                            // recursive flag only removes an empty folder; any error, such as a
                            // remaining subfolder, is ignored and the record is still deleted.
                            var masterLogDir = new DirectoryInfo(Path.Combine(packetLogPath, call.MasterSessionId));
                            if (masterLogDir.Exists) {
                                foreach (var file in masterLogDir.GetFiles()) {
                                    file.Delete();
                                }
                                masterLogDir.Delete();
                            }
                        } catch {}
                        Delete(call);
                    }
                    
                }
            });
        }
    }

    /// <summary>
    /// One stored call leg. TalkDuration, SessionState and RecordingPath keep public setters
    /// because Save copies them onto an existing record; the rest are set by constructors or
    /// deserialization.
    /// </summary>
    [DataContract] 
	public class CallHistoryEntry: GarmeNia.DAO.MongoDBEntity {
        public CallHistoryEntry() {            
        }

        /// <summary>
        /// DateTime is the local time of this snapshot, and Save keeps the first one stored.
        /// IsMasterSession is true when a leg is its own master: a leg "A" with master "A" is true,
        /// and a leg "B" with master "A" is false.
        /// </summary>
        public CallHistoryEntry(Ozeki.VoIP.PBX.Session.ISession session) {

            MasterSessionId = session.MasterSessionID;
            ParentSessionId = session.ParentSessionID;
            SessionId = session.SessionID;
            TransferredSessionId = session.TransferredSessionID;
            TransferredSessionId2 = session.TransferredSessionID2;
            
            Source = session.CallerInfo.Owner.ExtensionID;
            SourceType = session.CallerInfo.Owner.Type;
            DialedNumber = session.CallerInfo.DialInfo.Dialed;
            ModifiedDialedNumber = session.CalleeInfo.DialInfo.Dialed;
            CallerId = session.CallerInfo.DialInfo.CallerID;

            Destination = session.CalleeInfo.Owner.ExtensionID;
            DestinationType = session.CalleeInfo.Owner.Type;
            CallDirection = SessionEx.GetDirection(session);

            DateTime = DateTime.Now;

            IsMasterSession = (MasterSessionId == SessionId);

            TalkDuration = session.TalkDuration;
            SessionState = session.SessionState;

            LogEntries = new List<CallHistoryLogEntry>();
        }
        
        /// <summary>
        /// Session ID fields, direction and LogEntries stay null or default here.
        /// </summary>
        public CallHistoryEntry(string source,
                                string callerId,
                                string dialedNumber,
                                string destination,
                                Ozeki.VoIP.PBX.Session.SessionState sessionState, DateTime fromDate) {
           Source = source;
           DialedNumber = dialedNumber;
           CallerId = callerId;
           Destination = destination;
           SessionState = sessionState;
           DateTime = fromDate;
        }
                
        [DataMember] public List<CallHistoryLogEntry> LogEntries { get; set; }
        [DataMember] public CallDirection CallDirection { get; private set; }

        /// <summary>
        /// Kind = Local makes the driver convert the stored UTC value back to local time on read.
        /// </summary>
        [DataMember, BsonDateTimeOptions(Kind = DateTimeKind.Local)] 
        public DateTime DateTime { get; set; }
        
        [DataMember] public CallType CallType { get; private set; }
        [DataMember] public bool IsMasterSession { get; private set; }
        [DataMember] public string MasterSessionId { get; private set; }
        [DataMember] public string ParentSessionId { get; private set; }
        [DataMember] public string SessionId { get; private set; }
        [DataMember] public string TransferredSessionId { get; private set; }
        [DataMember] public string TransferredSessionId2 { get; private set; }

        [DataMember] public string Source { get; private set; }
        [DataMember] public string SourceType { get; private set; }
        [DataMember] public string CallerId { get; private set; }
        [DataMember] public string DialedNumber { get; private set; }
        [DataMember] public string ModifiedDialedNumber { get; private set; }

        [DataMember] public string Destination { get; private set; }
        [DataMember] public string DestinationType { get; private set; }

        [DataMember] public TimeSpan TalkDuration { get; set; }
        [DataMember] public Ozeki.VoIP.PBX.Session.SessionState SessionState { get; set; }

        [DataMember] public string RecordingPath { get; set; }
    }

    [DataContract]
    public class CallHistoryLogEntry : GarmeNia.DAO.MongoDBEntity {
        private CallHistoryLogEntry(String log) {
            this.Log = log;
            this.LogDate = DateTime.Now;
        }

        /// <summary>
        /// Fixes state to Created and Routed to true; the session constructor leaves Routed false.
        /// </summary>
        public CallHistoryLogEntry(string callId, String log)
            : this(log) {
            this.CallId = callId;
            this.SessionState = Ozeki.VoIP.PBX.Session.SessionState.Created;
            this.Routed = true;
        }
        
        public CallHistoryLogEntry(Ozeki.VoIP.PBX.Session.ISession session, String log)
            : this(log)
        {
            this.CallId = session.SessionID;
            this.SessionState = session.SessionState;
        }

        [DataMember] 
        public string CallId { get; private set; }

        [DataMember, BsonDateTimeOptions(Kind = DateTimeKind.Local)] 
        public DateTime LogDate { get; private set; }

        [DataMember]  public Ozeki.VoIP.PBX.Session.SessionState SessionState { get; set; }
        [DataMember] public String Log { get; private set; }
        [DataMember] public bool Routed { get; private set; }
    }


	/// <summary>
	/// Caller and Callee are limited to 100 characters, and times must be 24-hour HH:mm:ss:
	/// "23:59:59" passes and "24:00:00" fails. These attributes apply only where validation runs.
	/// </summary>
	[DataContract]
	public class CallHistorySearch {
        [DataMember, StringLength(100)] public string Caller;
        [DataMember, StringLength(100)] public string Callee;
        [DataMember] public string DateFrom;
        [DataMember] public string DateTo;
        [DataMember, RegularExpression("^([01][0-9]|2[0-3])[:]([0-5][0-9])[:]([0-5][0-9])$")] public string TimeFrom;
        [DataMember, RegularExpression("^([01][0-9]|2[0-3])[:]([0-5][0-9])[:]([0-5][0-9])$")] public string TimeTo;
		[DataMember] public string SessionState;

		/// <summary>
		/// A new search always has an end date: today as yyyy-MM-dd.
		/// </summary>
		public CallHistorySearch() {
            DateTo = DateTime.Now.ToString("yyyy-MM-dd");
		}

		/// <summary>
		/// Null without a start date. An empty TimeFrom becomes 00:00:00 and is written back into
		/// the field, so later ToString output shows it.
		/// </summary>
		public string GetFromDateTime() {
			if (string.IsNullOrEmpty(DateFrom)) return null;
            if (string.IsNullOrEmpty(TimeFrom)) TimeFrom = "00:00:00";
			return DateFrom + " " + TimeFrom;
		}

		/// <summary>
		/// Same as the start, but an empty TimeTo defaults to 23:59:59 so the whole end day is
		/// included.
		/// </summary>
		public string GetToDateTime() {
            if(string.IsNullOrEmpty(DateTo)) return null;
            if (string.IsNullOrEmpty(TimeTo)) TimeTo = "23:59:59";
        	return DateTo + " " + TimeTo;
		}

		public override string ToString() {
			StringBuilder str = new StringBuilder();
			str.AppendFormat("Caller={0};", 	 Caller);
			str.AppendFormat("Callee={0};", 	 Callee);
			str.AppendFormat("DateFrom={0};", 	 DateFrom);
            str.AppendFormat("DateTo={0};", 	 DateTo);
			str.AppendFormat("TimeFrom={0};", 	 TimeFrom);
			str.AppendFormat("TimeTo={0};", 	 TimeTo);
			str.AppendFormat("SessionState={0};", 	 SessionState);
			return str.ToString();
		}

		/// <summary>
		/// Reads ToString output by splitting on ';' then '='. Pieces without '=' and unknown keys
		/// are skipped. "Caller=101;TimeFrom=08:00:00;" sets those two fields, and DateTo keeps
		/// today, while "DateTo=;" clears it to "". A value containing '=' keeps only the text
		/// before it.
		/// </summary>
		public static CallHistorySearch FromString(string search) {
			CallHistorySearch histSearch = new CallHistorySearch();
			var properties = search == null ? new string[0] : search.Split(';');
			if(properties.Length == 0) return histSearch;
			foreach(var property in properties) {
				var parts = property.Split('=');
                if (parts.Length < 2) continue;
				parts[1] = parts[1].Trim(';');
				switch(parts[0]) {
					case "Caller":			 histSearch.Caller = parts[1]; break;
                    case "Callee":			 histSearch.Callee = parts[1]; break;
					case "DateFrom":		 histSearch.DateFrom = parts[1]; break;
                    case "DateTo":			 histSearch.DateTo = parts[1]; break;
					case "TimeFrom":		 histSearch.TimeFrom = parts[1]; break;
					case "TimeTo":			 histSearch.TimeTo = parts[1]; break;
					case "SessionState":	 histSearch.SessionState = parts[1]; break;
				}
			}
			return histSearch;
		}
	}
}
