/*
 * Decides which captured packets belong to a recorded call and under which file name. A SIP INVITE
 * opens a record keyed by a name built from its Call-ID, and later SIP messages with that key
 * pass. As the call manager reports session state changes, the record takes the RTP address and
 * port from the session's media description, and RTP packets to or from that endpoint then pass
 * under the same key. When a session closes and no session with the Call-ID remains, the record is
 * removed and FilterStopped is raised; a per-source RTP packet count is cleared every ten minutes.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Threading;
using System.Timers;
using Ozeki.Media.Session;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.PBX.Session;
using GarmeNia.ServiceLocator;
using GarmeNia.Util.PacketLog;
using PBXUtil;
using Timer = System.Timers.Timer;

namespace ZenvoNo.Log
{
    internal class SipRtpFilter : IPacketFilterClass
    {
        /// <summary>
        /// Once a source endpoint has more than this many counted packets, IsRtpPacket rejects it
        /// until the timer clears the counts.
        /// </summary>
        private const int RtpPacketLimit = 5000;
        
        public event EventHandler<PacketFilterResult> FilterStopped;
        
        /// <summary>
        /// Static but recreated by every constructor, so all instances share the dictionaries of
        /// the one built last.
        /// </summary>
        private static ConcurrentDictionary<IPEndPoint, int> _rtpPacketLimits;
        /// <summary>
        /// Keyed by the name from ToFileName; each value is the parsed INVITE, later given its RTP
        /// address and port.
        /// </summary>
        private static ConcurrentDictionary<string, PacketMessageInfo> _recordSessions;

        private Timer _removeTimer;
        private ICallManager _callManager;

        public bool Filtering { get; set; }

        public SipRtpFilter()
        {
            _rtpPacketLimits = new ConcurrentDictionary<IPEndPoint, int>();
            _recordSessions = new ConcurrentDictionary<string, PacketMessageInfo>();
            _callManager = ServiceLocator.GetService<ICallManager>();
            _callManager.SessionClosed += CallManagerOnSessionClosed;
            _callManager.SessionCreated += CallManagerOnSessionCreated;
            
            _removeTimer = new Timer(10 * 60 * 1000); //10 minutes
            _removeTimer.Elapsed += RemoveTimerOnElapsed;
            _removeTimer.Start();
        }

        private void CallManagerOnSessionCreated(object sender, VoIPEventArgs<ISession> voIpEventArgs)
        {
            // Sessions created while Filtering is false are never subscribed, so their media
            // details never reach a record.
            if (!Filtering)
                return;

            var newSession = voIpEventArgs.Item;
            newSession.SessionStateChanged += SessionOnSessionStateChanged;
        }

        private void SessionOnSessionStateChanged(object sender, SessionStateChangeEventArgs e)
        {
            if (!Filtering)
                return;

            var session = sender as ISession;
            if (session == null)
                return;

            string sessionCallerCallId = session.CallerInfo.CallID;
            string sessionCalleeCallId = session.CalleeInfo.CallID;

            // Both legs are checked because a record may hold either the caller's or the callee's
            // Call-ID; address and port come from the first media channel only.
            var caller = _recordSessions.FirstOrDefault(s => s.Value.CallId == sessionCallerCallId);
            if (caller.Value != null)
            {
                if (session.CallerInfo.MediaDescription != null)
                {
                    caller.Value.CorrespondingRtpAddress = session.CallerInfo.MediaDescription.GetConnection();
                    MediaChannelDescription mediaChannelDescription = session.CallerInfo.MediaDescription.MediaChannels.FirstOrDefault();
                    if (mediaChannelDescription != null)
                        caller.Value.CorrespondingRtpPort = mediaChannelDescription.Port;
                }
                _recordSessions.TryUpdate(caller.Key, caller.Value, caller.Value);
            }

            var callee = _recordSessions.FirstOrDefault(s => s.Value.CallId == sessionCalleeCallId);
            if (callee.Value !=  null)
            {
                if (session.CalleeInfo.MediaDescription != null)
                {
                    callee.Value.CorrespondingRtpAddress = session.CalleeInfo.MediaDescription.GetConnection();
                    MediaChannelDescription mediaChannelDescription = session.CalleeInfo.MediaDescription.MediaChannels.FirstOrDefault();
                    if (mediaChannelDescription != null)
                        callee.Value.CorrespondingRtpPort = mediaChannelDescription.Port;
                }
                _recordSessions.TryUpdate(callee.Key, callee.Value, callee.Value);
            }
                
        }

        /// <summary>
        /// A record is removed, and FilterStopped raised, only once the call manager holds no
        /// session with its Call-ID. A record whose call is still live is kept and the rest are
        /// still checked.
        /// </summary>
        void CallManagerOnSessionClosed(object sender, VoIPEventArgs<ISession> voIpEventArgs)
        {
            if (!Filtering)
                return;

            var sessionEnd = voIpEventArgs.Item;
            // Unsubscribed so the closed session's later state changes no longer touch records.
            sessionEnd.SessionStateChanged -= SessionOnSessionStateChanged;
            var record = _recordSessions.Where(
                s => sessionEnd.CalleeInfo.CallID == s.Value.CallId || sessionEnd.CallerInfo.CallID == s.Value.CallId);

            // The query runs over the ConcurrentDictionary, whose enumerator allows the TryRemove
            // inside this loop.
            foreach (var session in record)
            {
                var callId = session.Value.CallId;
                var sessionsByCallID = _callManager.SessionContainer.GetSessionsByCallID(callId);
                if (sessionsByCallID.Any())
                {
                    continue;
                }

                PacketMessageInfo removedSession;
                // TryRemove succeeds for one caller only, so FilterStopped is raised once per
                // record even if two close events race.
                if (_recordSessions.TryRemove(session.Key, out removedSession))
                {
                    OnFilterStopped(new PacketFilterResult(session.Key, sessionEnd.MasterSessionID));
                }
            }
        }

        private void RemoveTimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            _rtpPacketLimits.Clear();
        }

        private bool IsRtpPacket(PacketFilterInfo info)
        {
            var endpoint = new IPEndPoint(info.SourceAddress, info.SourcePort);
            int number;
            // Checked before decoding, so a capped source costs no decode; at a count of 5001 the
            // next packet returns false.
            if (_rtpPacketLimits.TryGetValue(endpoint, out number) && number > RtpPacketLimit)
                return false;

            var rtpPacket = RTPPacket.Decode(info.PacketPayload);
            if (rtpPacket.ErrorPacket)
                return false;

            // Only packets that decode without error are counted: the first from an endpoint
            // stores 1, each later one the previous count plus one.
            _rtpPacketLimits.AddOrUpdate(endpoint, 1, (point, i) => Interlocked.Increment(ref i));

            return true;
        }

        public bool PassedByFilter(PacketFilterInfo info, out string fileName)
        {
            fileName = null;
            // Any payload containing "SIP/2.0" takes this path and never the RTP path, even when
            // it fails to parse.
            if (info.ParsedPacketStr.IndexOf("SIP/2.0", StringComparison.Ordinal) != -1)
            {
                var sipMessageInfo = PacketMessageInfo.Parse(info.ParsedPacketStr);
                if (sipMessageInfo == null || sipMessageInfo.CallId == null)
                    return false;

                // The key drops the Call-ID's last character, so "a84b4c76x" gives "a84b4c76",
                // before invalid file-name characters become '_'.
                fileName =  ToFileName(sipMessageInfo.CallId.Substring(0, sipMessageInfo.CallId.Length - 1));
                if (!_recordSessions.ContainsKey(fileName))
                {
                    // Only an INVITE, in any letter case, starts a record; responses leave Method
                    // null and pass only once their call is recorded.
                    if (sipMessageInfo.Method != null && sipMessageInfo.Method.ToLower() == "invite")
                    {
                        _recordSessions.AddOrUpdate(fileName,
                            sipMessageInfo,
                            (s, messageInfo) => sipMessageInfo);
                        return true;
                    }
                    return false;
                }
                
                return true;
            }

            if (IsRtpPacket(info))
            {
                // Matches when either the destination or the source equals a record's address and
                // port; addresses are compared as IPAddress.ToString text.
                var matching = _recordSessions.FirstOrDefault(
                    s => 
                         (s.Value.CorrespondingRtpAddress == info.DestinationAddress.ToString() 
                         && s.Value.CorrespondingRtpPort == info.DestinationPort) ||
                         (s.Value.CorrespondingRtpAddress == info.SourceAddress.ToString()
                         && s.Value.CorrespondingRtpPort == info.SourcePort));

                if (matching.Key != null)
                {
                    fileName = matching.Key;
                    return true;
                }
            }

            return false;
        }

        private static string ToFileName(string callId)
        {
            char[] name = callId.ToCharArray();
            char[] invalid = System.IO.Path.GetInvalidFileNameChars();
            for (int i = 0; i < name.Length; i++)
            {
                if (Array.IndexOf(invalid, name[i]) >= 0)
                    name[i] = '_';
            }
            string result = new string(name);
            // A name made only of dots, such as "..", becomes "__".
            return result.Trim('.').Length == 0 ? result.Replace('.', '_') : result;
        }

        public bool MasterSessionEnded(string masterSessionId)
        {
            // True only when no active session carries this master session ID.
            var sessions = _callManager.ActiveSessions.Where(session => session.MasterSessionID == masterSessionId);
            if (sessions.Any())
                return false;

            return true;
        }

        public void OnFilterStopped(PacketFilterResult e)
        {
            // Copied to a local so the null check and the call use the same handler list.
            var handler = FilterStopped;
            if (handler != null)
                handler(this, e);
        }
    }
}
