// Stand-in for the maker's SIP/media engine (VoIPSDK): the conference room (Ozeki.VoIP.PBX.Services; it is
// a media object, so it lives with the media stand-ins). Written from how this project's code uses it.
// Each participant call gets a phone-call audio sender and receiver; while conferencing, what one participant
// sends goes to every other participant, and a connected extra sender (an announcer) goes to all of them.
// A participant whose call ends leaves the room; CallConnected/CallDisconnected follow the membership.
using System;
using System.Collections.Generic;
using System.Linq;
using Ozeki.Media.MediaHandlers;

namespace Ozeki.VoIP.PBX.Services
{
    public class ConferenceRoom : IDisposable
    {
        class Member
        {
            public ICall Call;
            public PhoneCallAudioSender Sender = new PhoneCallAudioSender();
            public PhoneCallAudioReceiver Receiver = new PhoneCallAudioReceiver();
        }

        readonly object sync = new object();
        readonly List<Member> members = new List<Member>();
        readonly List<IAudioSender> extraSenders = new List<IAudioSender>();
        readonly MediaConnector connector = new MediaConnector();

        public bool IsConferencing { get; private set; }
        public int ParticipantCount { get { lock (sync) return members.Count; } }
        public IEnumerable<ICall> Participants { get { lock (sync) return members.Select(m => m.Call).ToList(); } }

        public event EventHandler<VoIPEventArgs<ICall>> CallConnected;
        public event EventHandler<VoIPEventArgs<ICall>> CallDisconnected;

        public void StartConferencing() { lock (sync) { if (IsConferencing) return; IsConferencing = true; Rewire(true); } }
        public void StopConferencing() { lock (sync) { if (!IsConferencing) return; Rewire(false); IsConferencing = false; } }

        public bool AddToConference(ICall call)
        {
            if (call == null) return false;
            Member m;
            lock (sync)
            {
                // A call that has ended (e.g. hung up while it waited to join) does not enter the room.
                if (members.Any(x => x.Call == call) || call.CallState.IsCallEnded()) return false;
                m = new Member { Call = call };
                m.Sender.AttachToCall(call);
                m.Receiver.AttachToCall(call);
                if (IsConferencing) Wire(m, true);
                members.Add(m);
                call.CallStateChanged += CallStateChanged;
            }
            Raise(CallConnected, call);
            return true;
        }

        public bool RemoveFromConference(ICall call)
        {
            Member m;
            lock (sync)
            {
                m = members.FirstOrDefault(x => x.Call == call);
                if (m == null) return false;
                call.CallStateChanged -= CallStateChanged;
                if (IsConferencing) Wire(m, false);
                members.Remove(m);
                m.Sender.Dispose();
                m.Receiver.Dispose();
            }
            Raise(CallDisconnected, call);
            return true;
        }

        public void ConnectSender(IAudioSender sender)
        {
            lock (sync)
            {
                if (sender == null || extraSenders.Contains(sender)) return;
                extraSenders.Add(sender);
                if (IsConferencing) foreach (var m in members) connector.Connect(sender, m.Sender);
            }
        }

        public void DisconnectSender(IAudioSender sender)
        {
            lock (sync)
            {
                if (!extraSenders.Remove(sender)) return;
                foreach (var m in members) connector.Disconnect(sender, m.Sender);
            }
        }

        void CallStateChanged(object sender, CallStateChangedArgs e)
        {
            if (e.State.IsCallEnded()) RemoveFromConference((ICall)sender);
        }

        /// <summary>Connects (or disconnects) a member with everyone else and with the extra senders.</summary>
        void Wire(Member m, bool on)
        {
            foreach (var o in members.Where(o => o != m))
            {
                Link(m.Receiver, o.Sender, on);
                Link(o.Receiver, m.Sender, on);
            }
            foreach (var s in extraSenders) Link(s, m.Sender, on);
        }

        void Rewire(bool on)
        {
            for (int i = 0; i < members.Count; i++)
            {
                for (int j = 0; j < members.Count; j++) if (i != j) Link(members[i].Receiver, members[j].Sender, on);
                foreach (var s in extraSenders) Link(s, members[i].Sender, on);
            }
        }

        void Link(IAudioSender s, IAudioReceiver r, bool on) { if (on) connector.Connect(s, r); else connector.Disconnect(s, r); }

        void Raise(EventHandler<VoIPEventArgs<ICall>> h, ICall call) { if (h != null) h(this, new VoIPEventArgs<ICall>(call)); }

        public void Dispose()
        {
            StopConferencing();
            foreach (var c in Participants) RemoveFromConference(c);
            connector.Dispose();
        }
    }
}
