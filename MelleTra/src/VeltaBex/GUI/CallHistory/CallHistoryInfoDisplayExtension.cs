/*
 * Holds one call history row for the grid as a data contract. The protected constructor copies
 * fields from a CallHistoryEntry and formats the talk duration. The public constructor adds close
 * and details links aimed at ExtensionCallHistory, while derived classes build their own links.
 * Public setters let controllers replace Source, Destination, Caller, DialedNumber and
 * RecordingPath with HTML after construction.
 */
using VeltaBex.CallHistory;
using EltaTor;
using EltaTor.Templates.Grid;
using System;
using System.Runtime.Serialization;
using System.Text;
using Ozeki.VoIP.PBX.Session;

namespace VeltaBex.GUI.CallHistory
{
    [DataContract]
    public class CallHistoryInfoDisplayExtension : IGridControlItem
    {
        protected CallHistoryInfoDisplayExtension(CallHistoryEntry callHistory)
        {
            MasterSessionID = callHistory.MasterSessionId;
            ParentSessionID = callHistory.ParentSessionId;
            SessionID = callHistory.SessionId;
            Source = callHistory.Source;
            Destination = callHistory.Destination;
            Caller = callHistory.CallerId;
            // Callee is taken from the raw destination and has no public setter, so it keeps the
            // plain value when Destination is later turned into markup.
            Callee = callHistory.Destination;
            STime = callHistory.DateTime;
            Direction = callHistory.CallDirection;
            DialedNumber = callHistory.DialedNumber;

            // Shows hours only when the hours part is above zero. For example, 1:02:03 gives
            // "01:02:03" and 45 seconds gives "00:45".
            Duration = callHistory.TalkDuration.ToString(callHistory.TalkDuration.Hours > 0 ? @"hh\:mm\:ss" : @"mm\:ss");

            Type = callHistory.CallType;
            SessionState = callHistory.SessionState;
        }

        /// <summary>
        /// Used for an extension's own call history. It runs the protected constructor first, so
        /// the tooltip below reads the properties that constructor has already set.
        /// </summary>
        public CallHistoryInfoDisplayExtension(CallHistoryEntry callHistory, string extensionId)
            : this(callHistory)
        {
            if (!callHistory.SessionState.IsSessionEnded())
            {
                // The close link carries both the session id and extensionId, so the target action
                // knows which extension list to return to.
                CloseSession = new ActionLink("Close call", "CloseSession", "ExtensionCallHistory", new { id = MasterSessionID, extensionId = extensionId });
            }

            string qTip = string.Format("Call history: " +
                                        "source:{0}, caller id:{1}, dialed:{2}, destination:{3}",
                                        Source, Caller, DialedNumber, Destination);

            // Arguments are escaped so quotes or other symbols in the numbers cannot end the
            // script string early.
            string action = string.Format("javascript:Details('{0}', '{1}', '{2}')", "ExtensionCallHistory", EncodeScriptArgument(MasterSessionID), EncodeScriptArgument(qTip));
            Details = new ActionLink("Details", action, null, null);

            Source = callHistory.Source;
            Destination = callHistory.Destination;
        }

        private static string EncodeScriptArgument(string value)
        {
            if (value == null)
                return string.Empty;

            var builder = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == ' ')
                    builder.Append(c);
                else
                    builder.AppendFormat("\\u{0:x4}", (int)c);
            }
            return builder.ToString();
        }

        [DataMember]
        public string MasterSessionID { get; private set; }

        [DataMember]
        public string ParentSessionID { get; private set; }

        [DataMember]
        public string SessionID { get; private set; }

        [DataMember]
        public string Caller { get; set; }

        [DataMember]
        public string Callee { get; private set; }

        [DataMember]
        public SessionState? SessionState { get; set; }

        [DataMember]
        public DateTime STime { get; private set; }

        [DataMember]
        public string Duration { get; private set; }

        [DataMember]
        public CallDirection Direction { get; set; }

        [DataMember]
        public CallType Type { get; set; }

        [DataMember]
        public string Source { get; set; }

        [DataMember]
        public string Destination { get; set; }

        [DataMember]
        public string DialedNumber { get; set; }

        [DataMember]
        public ActionLink CloseSession { get; protected set; }

        [DataMember]
        public ActionLink Details { get; protected set; }

        [DataMember]
        public string ID
        {
            get { return MasterSessionID; }
        }

        [DataMember]
        public string RecordingPath
        {
            get;
            set;
        }
    }
}
