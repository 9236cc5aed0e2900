/*
 * Serves call history to the web GUI through WCF. It rebuilds the session tree under a master
 * session, returns single entries by session ID and deletes an entry's recording files. Every read
 * and the single write go through the CallHistoryDao created in the constructor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using VeltaBex;
using VeltaBex.GUI.CallHistory;
using VeltaBex.CountryCode;
using GarmeNia.WCF;
using VeltaBex.CallHistory;

namespace MelleTra.GUI.CallHistory
{
    [WCFServiceAttribute(typeof(CallGUIService), typeof(ICallGUIService))]
    public class CallGUIService : ICallGUIService
    {
        private CallHistoryDao callHistoryDao;

        public CallGUIService()
        {
            callHistoryDao = new CallHistoryDao();
        }

        public System.Collections.Generic.List<JsonCallHistoryData> GetInfo(string masterSessionId)
        {
            // Sorting by DateTime means the insertion loop visits entries chronologically.
            var entries = callHistoryDao.GetAll(item => item.MasterSessionId == masterSessionId).OrderBy(item => item.DateTime);
            var toReturn = new Dictionary<string, JsonCallHistoryData>();
            foreach (var entry in entries)
            {
                var logs = entry.LogEntries;
                // Dictionary.Add throws if two entries share a SessionId.
                toReturn.Add(entry.SessionId, new JsonCallHistoryData(entry, logs));
            }

            // Links every node to the nodes naming it as parent, e.g. A (no parent), B (parent A),
            // C (parent B) gives A.Children = [B] and B.Children = [C].
            foreach (var key in toReturn.Keys)
            {
                var childs = toReturn.Values.Where(item => item.ParentSessionId == key).ToList();
                toReturn[key].Children.AddRange(childs);
            }

            // Only roots are returned; nested sessions are reached through Children.
            return toReturn.Values.Where(item => string.IsNullOrWhiteSpace(item.ParentSessionId)).ToList();
        }

        public DateTime GetFirstCallDateTime()
        {
            return DateTime.Now;
        }

        public CallHistoryEntry GetCallHistoryEntry(string sessionId)
        {
            return callHistoryDao.GetCallHistoryEntryBySessionId(sessionId);
        }

        public void DeleteRecordingFile(string id)
        {
            var entry = callHistoryDao.GetCallHistoryEntryBySessionId(id);
            if (entry == null || entry.RecordingPath == null)
            {
                return;
            }
            // RecordingPath holds either one path or several joined by semicolons.
            var isMultipleFile = entry.RecordingPath.Contains(';');
            // A missing single file returns before the path is cleared, so the entry is left
            // unchanged.
            if (!isMultipleFile && !File.Exists(entry.RecordingPath))
            {
                return;
            }
            if (isMultipleFile)
            {
                foreach (var recordingPath in entry.RecordingPath.Split(';'))
                {
                    if (File.Exists(recordingPath))
                    {
                        try
                        {
                            File.Delete(recordingPath);
                        }
                        catch { }
                    }
                }
            }
            else
            {
                try
                {
                    File.Delete(entry.RecordingPath);
                }
                catch { }
            }
            // Reached even if some deletions failed, since their exceptions are swallowed; the
            // entry then no longer references any recording.
            entry.RecordingPath = null;
            callHistoryDao.Save(entry);
        }
    }
}
