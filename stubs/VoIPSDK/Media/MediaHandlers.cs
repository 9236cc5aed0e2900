// Stand-in for the maker's SIP/media engine (VoIPSDK): media handler bases, the media connector and the
// phone-call audio/video senders and receivers (Ozeki.Media.MediaHandlers). Written from how this project's
// code uses them. Handlers pass AudioData/VideoData objects to the receivers connected to them; the
// in-memory engine carries no RTP: CallMediaBus announces what a phone-call sender is given, and the
// engine's call side may hand audio/video arriving on a call to the phone-call receivers attached to it.
using System;
using System.Collections.Generic;
using System.Linq;
using Ozeki.VoIP;

namespace Ozeki.Media.MediaHandlers
{
    public interface IAudioReceiver : IDisposable
    {
        void OnDataReceived(object sender, AudioData data);
    }

    public interface IAudioSender : IDisposable
    {
        void ConnectReceiver(IAudioReceiver receiver);
        void DisconnectReceiver(IAudioReceiver receiver);
    }

    public interface IVideoReceiver : IDisposable
    {
        void OnDataReceived(object sender, VideoData data);
    }

    public interface IVideoSender : IDisposable
    {
        void ConnectReceiver(IVideoReceiver receiver);
        void DisconnectReceiver(IVideoReceiver receiver);
    }

    /// <summary>Common base: disposal and the list of connected receivers.</summary>
    public abstract class MediaHandler<TReceiver> : IDisposable where TReceiver : class
    {
        readonly List<TReceiver> receivers = new List<TReceiver>();

        public void ConnectReceiver(TReceiver receiver) { lock (receivers) if (!receivers.Contains(receiver)) receivers.Add(receiver); }
        public void DisconnectReceiver(TReceiver receiver) { lock (receivers) receivers.Remove(receiver); }
        protected TReceiver[] Receivers { get { lock (receivers) return receivers.ToArray(); } }
        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            IsDisposed = true;
            lock (receivers) receivers.Clear();
        }
    }

    /// <summary>Audio source and sink. Subclasses override OnDataReceived and call SendData.</summary>
    public abstract class AudioHandler : MediaHandler<IAudioReceiver>, IAudioSender, IAudioReceiver
    {
        protected AudioHandler() { ReceiveFormats = new List<AudioFormat>(); }

        public List<AudioFormat> ReceiveFormats { get; private set; }

        protected void SetReceiveFormats(params AudioFormat[] formats) { ReceiveFormats = formats.ToList(); }

        protected virtual void SendData(AudioData data)
        {
            if (data == null) return;
            foreach (var r in Receivers) r.OnDataReceived(this, data);
        }

        public virtual void OnDataReceived(object sender, AudioData data) { }
    }

    public abstract class VideoHandler : MediaHandler<IVideoReceiver>, IVideoSender, IVideoReceiver
    {
        protected VideoHandler() { SupportedFormats = new List<VideoFormat>(); }

        public List<VideoFormat> SupportedFormats { get; private set; }

        protected void SetSupportedFormats(params VideoFormat[] formats) { SupportedFormats = formats.ToList(); }

        public virtual void SetPreferredSendFormats(List<VideoFormat> formats) { }

        protected virtual void SendData(VideoData data)
        {
            if (data == null) return;
            foreach (var r in Receivers) r.OnDataReceived(this, data);
        }

        public virtual void OnDataReceived(object sender, VideoData data) { }
    }

    /// <summary>Joins sources to sinks; Dispose undoes every connection it made.</summary>
    public class MediaConnector : IDisposable
    {
        readonly HashSet<Tuple<object, object>> links = new HashSet<Tuple<object, object>>();

        public bool Connect(IAudioSender sender, IAudioReceiver receiver) { return Link(sender, receiver, () => sender.ConnectReceiver(receiver)); }
        public bool Disconnect(IAudioSender sender, IAudioReceiver receiver) { return Unlink(sender, receiver, () => sender.DisconnectReceiver(receiver)); }
        public bool Connect(IVideoSender sender, IVideoReceiver receiver) { return Link(sender, receiver, () => sender.ConnectReceiver(receiver)); }
        public bool Disconnect(IVideoSender sender, IVideoReceiver receiver) { return Unlink(sender, receiver, () => sender.DisconnectReceiver(receiver)); }

        bool Link(object s, object r, Action connect)
        {
            if (s == null || r == null) return false;
            lock (links)
            {
                if (!links.Add(Tuple.Create(s, r))) return false;
                connect();
                return true;
            }
        }

        bool Unlink(object s, object r, Action disconnect)
        {
            if (s == null || r == null) return false;
            lock (links)
            {
                if (!links.Remove(Tuple.Create(s, r))) return false;
                disconnect();
                return true;
            }
        }

        public void Dispose()
        {
            lock (links)
            {
                foreach (var l in links)
                {
                    if (l.Item1 is IAudioSender && l.Item2 is IAudioReceiver) ((IAudioSender)l.Item1).DisconnectReceiver((IAudioReceiver)l.Item2);
                    if (l.Item1 is IVideoSender && l.Item2 is IVideoReceiver) ((IVideoSender)l.Item1).DisconnectReceiver((IVideoReceiver)l.Item2);
                }
                links.Clear();
            }
        }
    }

    /// <summary>
    /// Where the phone-call handlers meet the engine's calls. Audio/video given to a sender attached to a call is
    /// announced through AudioSent/VideoSent; the engine's call side hands what arrives on a call to
    /// DeliverAudio/DeliverVideo, which passes it to every receiver attached to that call.
    /// </summary>
    internal static class CallMediaBus
    {
        static readonly List<Tuple<ICall, object>> receivers = new List<Tuple<ICall, object>>();

        internal static event Action<ICall, AudioData> AudioSent;
        internal static event Action<ICall, VideoData> VideoSent;

        internal static void DeliverAudio(ICall call, AudioData data) { foreach (var r in ReceiversOf(call).OfType<PhoneCallAudioReceiver>()) r.Push(data); }
        internal static void DeliverVideo(ICall call, VideoData data) { foreach (var r in ReceiversOf(call).OfType<PhoneCallVideoReceiver>()) r.Push(data); }

        internal static void Sent(ICall call, AudioData data) { var h = AudioSent; if (h != null) h(call, data); }
        internal static void Sent(ICall call, VideoData data) { var h = VideoSent; if (h != null) h(call, data); }

        static List<object> ReceiversOf(ICall call) { lock (receivers) return receivers.Where(t => t.Item1 == call).Select(t => t.Item2).ToList(); }

        /// <summary>Moves a handler to another call (or none); it leaves a call by itself when the call ends.</summary>
        internal static ICall Attach(object handler, ICall current, ICall call, EventHandler<CallStateChangedArgs> onState)
        {
            Detach(handler, current, onState);
            if (call == null) return null;
            call.CallStateChanged += onState;
            lock (receivers) receivers.Add(Tuple.Create(call, handler));
            return call;
        }

        internal static void Detach(object handler, ICall call, EventHandler<CallStateChangedArgs> onState)
        {
            if (call == null) return;
            call.CallStateChanged -= onState;
            lock (receivers) receivers.RemoveAll(t => t.Item1 == call && t.Item2 == handler);
        }
    }

    /// <summary>Sink that sends audio into the call it is attached to.</summary>
    public class PhoneCallAudioSender : AudioHandler
    {
        public ICall Call { get; private set; }
        public bool AttachToCall(ICall call) { Call = CallMediaBus.Attach(this, Call, call, CallEnded); return call != null; }
        public void Detach() { CallMediaBus.Detach(this, Call, CallEnded); Call = null; }
        void CallEnded(object sender, CallStateChangedArgs e) { if (e.State.IsCallEnded()) Detach(); }
        public override void OnDataReceived(object sender, AudioData data) { var c = Call; if (c != null && data != null) CallMediaBus.Sent(c, data); }
        protected override void Dispose(bool disposing) { Detach(); base.Dispose(disposing); }
    }

    /// <summary>Source of the audio that arrives on the call it is attached to.</summary>
    public class PhoneCallAudioReceiver : AudioHandler
    {
        public ICall Call { get; private set; }
        public bool AttachToCall(ICall call) { Call = CallMediaBus.Attach(this, Call, call, CallEnded); return call != null; }
        public void Detach() { CallMediaBus.Detach(this, Call, CallEnded); Call = null; }
        void CallEnded(object sender, CallStateChangedArgs e) { if (e.State.IsCallEnded()) Detach(); }
        internal void Push(AudioData data) { SendData(data); }
        protected override void Dispose(bool disposing) { Detach(); base.Dispose(disposing); }
    }

    public class PhoneCallVideoSender : VideoHandler
    {
        public ICall Call { get; private set; }
        public bool AttachToCall(ICall call) { Call = CallMediaBus.Attach(this, Call, call, CallEnded); return call != null; }
        public void Detach() { CallMediaBus.Detach(this, Call, CallEnded); Call = null; }
        void CallEnded(object sender, CallStateChangedArgs e) { if (e.State.IsCallEnded()) Detach(); }
        public override void OnDataReceived(object sender, VideoData data) { var c = Call; if (c != null && data != null) CallMediaBus.Sent(c, data); }
        protected override void Dispose(bool disposing) { Detach(); base.Dispose(disposing); }
    }

    public class PhoneCallVideoReceiver : VideoHandler
    {
        public ICall Call { get; private set; }
        public bool AttachToCall(ICall call) { Call = CallMediaBus.Attach(this, Call, call, CallEnded); return call != null; }
        public void Detach() { CallMediaBus.Detach(this, Call, CallEnded); Call = null; }
        void CallEnded(object sender, CallStateChangedArgs e) { if (e.State.IsCallEnded()) Detach(); }
        internal void Push(VideoData data) { SendData(data); }
        protected override void Dispose(bool disposing) { Detach(); base.Dispose(disposing); }
    }
}
