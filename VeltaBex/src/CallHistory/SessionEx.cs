/*
 * Extension helpers that record session activity. Log writes the message to a per-call log4net
 * logger, then saves the call record before the log line, because the log-line save drops lines
 * whose record does not exist yet. GetDirection classifies a call by whether each end is an
 * outside line.
 */
using System.ComponentModel.Composition;
using log4net;
using GarmeNia.DAO;
using Ozeki.VoIP.PBX.Session;

namespace VeltaBex.CallHistory {
	public static class SessionEx {
        public static void Log(this ISession session, string message) {
            var logger = LogManager.GetLogger("Call." + session.SessionID);
		    var sessionIdInfo = GetSessionIdInfo(session);
            logger.Info(string.Format("{0} {1}", sessionIdInfo, message));

            CallHistoryDao callHistoryDao = new CallHistoryDao();

            callHistoryDao.Save(new CallHistoryEntry(session));
            callHistoryDao.Save(new CallHistoryLogEntry(session, message));
        }	    

        private static string GetSessionIdInfo(ISession session) {
		    var sessionIdInfo = string.Format("Call \"{0}\"", session.SessionID);
		    // Legs that are not their own master show all three IDs, e.g. Call master "A" parent
		    // "A" child "B".
		    if (session.MasterSessionID != session.SessionID) {
				sessionIdInfo = string.Format("Call master \"{0}\" parent \"{1}\" child \"{2}\"", session.MasterSessionID, session.ParentSessionID, session.SessionID);
		    }
		    return sessionIdInfo;
		}

        public static CallDirection GetDirection(ISession session) {
            bool fromOutside = session.CallerInfo.Owner is IOutsideLine;
            bool toOutside = session.CalleeInfo.Owner is IOutsideLine;
            if (fromOutside) {
                if (toOutside) {
                    return CallDirection.External;
                } else {
                    return CallDirection.Inbound;
                }
            } else {
                if (toOutside) {
                    return CallDirection.Outbound;
                } else {
                    return CallDirection.Internal;
                }
            }
        }
	}
}
