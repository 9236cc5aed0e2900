/*
 * Adapts a call history entry for the main call history grid. The close link is set only while the
 * session has not ended. The Details link runs a script call whose arguments are escaped first.
 */
using System.Text;
using VeltaBex.CallHistory;
using EltaTor;
using VeltaBex.GUI.CallHistory;
using Ozeki.VoIP.PBX.Session;

namespace MelleTra.GUI.CallHistory
{
    public class CallHistoryInfoDisplay : CallHistoryInfoDisplayExtension
    {
        public CallHistoryInfoDisplay(CallHistoryEntry callHistory)
            : base(callHistory)
        {

            if (!callHistory.SessionState.IsSessionEnded())
            {
                CloseSession = new ActionLink("Close call", "CloseSession", "CallHistory", new { id = MasterSessionID });
            }

            // Caller and DialedNumber here are the values the base constructor copied, before the
            // controller rewrites them.
            string qTip = string.Format("Call history: " +
                                        "source:{0}, caller id:{1}, dialed:{2}, destination:{3}",
                                        callHistory.Source, Caller, DialedNumber, callHistory.Destination);

            // The session id and tooltip are escaped so they sit inside single-quoted script
            // arguments without ending them.
            string action = string.Format("javascript:Details('{0}', '{1}', '{2}')", "CallHistory", EncodeScriptArgument(MasterSessionID), EncodeScriptArgument(qTip));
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
    }
}
