// Stand-in for the maker's SIP/media engine (VoIPSDK): wave/MP3 players, text-to-speech and the tone player
// (Ozeki.Media.MediaHandlers). Written from how this project's code uses them. No audio is decoded or
// synthesised: a player reads the file's header to learn its length, stays "streaming" for that long
// (looping when asked to repeat) and then raises Stopped; TTS "speaks" for a length worked out from the text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace Ozeki.Media.MediaHandlers
{
    /// <summary>A timed audio source: Start plays for Duration, Pause keeps the position, Stop ends it.</summary>
    public abstract class AudioStreamPlayback : AudioHandler
    {
        readonly object sync = new object();
        Timer timer;
        DateTime startedAt;
        TimeSpan played;

        protected AudioStreamPlayback(bool repeat) { Repeat = repeat; }

        public bool Repeat { get; set; }
        public bool IsStreaming { get; private set; }
        public TimeSpan Duration { get; protected set; }

        public event EventHandler<EventArgs> Stopped;

        public virtual void Start()
        {
            lock (sync)
            {
                if (IsStreaming || IsDisposed) return;
                IsStreaming = true;
                startedAt = DateTime.UtcNow;
                var left = Duration - played;
                timer = new Timer(Elapsed, null, left > TimeSpan.Zero ? left : TimeSpan.Zero, Timeout.InfiniteTimeSpan);
            }
        }

        public void Pause()
        {
            lock (sync)
            {
                if (!IsStreaming) return;
                played += DateTime.UtcNow - startedAt;
                IsStreaming = false;
                KillTimer();
            }
        }

        public virtual void Stop()
        {
            lock (sync)
            {
                if (!IsStreaming) return;
                IsStreaming = false;
                played = TimeSpan.Zero;
                KillTimer();
            }
            OnStopped();
        }

        protected virtual void OnStopped() { var h = Stopped; if (h != null) h(this, EventArgs.Empty); }

        /// <summary>Called when the current piece has played; returns true when more follows.</summary>
        protected virtual bool NextPiece() { return Repeat && Duration > TimeSpan.Zero; }

        void Elapsed(object state)
        {
            lock (sync)
            {
                if (!IsStreaming) return;
                played = TimeSpan.Zero;
                if (NextPiece())
                {
                    startedAt = DateTime.UtcNow;
                    timer.Change(Duration, Timeout.InfiniteTimeSpan);
                    return;
                }
            }
            Stop();
        }

        void KillTimer() { if (timer != null) { timer.Dispose(); timer = null; } }

        protected override void Dispose(bool disposing)
        {
            lock (sync) { IsStreaming = false; KillTimer(); }
            base.Dispose(disposing);
        }

        internal static Stream OpenFile(string file) { return new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read); }
    }

    public class WaveStreamPlayback : AudioStreamPlayback
    {
        public WaveStreamPlayback(string file) : this(file, false, false) { }
        public WaveStreamPlayback(string file, bool repeat) : this(file, repeat, false) { }
        public WaveStreamPlayback(string file, bool repeat, bool cacheStream) : base(repeat) { using (var s = OpenFile(file)) Read(s); }
        public WaveStreamPlayback(Stream stream) : this(stream, false, false) { }
        public WaveStreamPlayback(Stream stream, bool repeat, bool cacheStream) : base(repeat) { try { Read(stream); } finally { stream.Dispose(); } }

        public AudioFormat Format { get; private set; }

        void Read(Stream stream)
        {
            var r = new BinaryReader(stream);
            if (Encoding.ASCII.GetString(r.ReadBytes(4)) != "RIFF") throw new InvalidDataException("Not a RIFF file");
            r.ReadInt32();
            if (Encoding.ASCII.GetString(r.ReadBytes(4)) != "WAVE") throw new InvalidDataException("Not a WAVE file");
            while (true)
            {
                var id = Encoding.ASCII.GetString(r.ReadBytes(4));
                if (id.Length < 4) throw new InvalidDataException("No data chunk");
                int size = r.ReadInt32();
                if (id == "fmt ")
                {
                    var fmt = r.ReadBytes(size);
                    int channels = BitConverter.ToInt16(fmt, 2), rate = BitConverter.ToInt32(fmt, 4), bytesPerSec = BitConverter.ToInt32(fmt, 8);
                    Format = new AudioFormat(rate, channels, BitConverter.ToInt16(fmt, 14));
                    if (bytesPerSec <= 0) throw new InvalidDataException("Bad fmt chunk");
                    bytesPerSecond = bytesPerSec;
                }
                else if (id == "data")
                {
                    if (Format == null) throw new InvalidDataException("data before fmt");
                    long len = Math.Min(size & 0xFFFFFFFFL, stream.CanSeek ? stream.Length - stream.Position : size);
                    Duration = TimeSpan.FromSeconds((double)len / bytesPerSecond);
                    return;
                }
                else r.ReadBytes(size + (size & 1));
            }
        }
        int bytesPerSecond;
    }

    public class MP3StreamPlayback : AudioStreamPlayback
    {
        static readonly int[] Mpeg1Rates = { 0, 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320 };
        static readonly int[] Mpeg2Rates = { 0, 8, 16, 24, 32, 40, 48, 56, 64, 80, 96, 112, 128, 144, 160 };

        public MP3StreamPlayback(string file) : this(file, false, false) { }
        public MP3StreamPlayback(string file, bool repeat) : this(file, repeat, false) { }
        public MP3StreamPlayback(string file, bool repeat, bool cacheStream) : base(repeat) { using (var s = OpenFile(file)) Read(s); }
        public MP3StreamPlayback(Stream stream) : this(stream, false, false) { }
        public MP3StreamPlayback(Stream stream, bool repeat, bool cacheStream) : base(repeat) { try { Read(stream); } finally { stream.Dispose(); } }

        /// <summary>Length from the first Layer III frame's bit rate and the size of the audio (constant bit rate).</summary>
        void Read(Stream stream)
        {
            var data = new MemoryStream();
            stream.CopyTo(data);
            var b = data.ToArray();
            int pos = 0;
            if (b.Length > 10 && b[0] == 'I' && b[1] == 'D' && b[2] == '3')
                pos = 10 + ((b[6] & 0x7F) << 21 | (b[7] & 0x7F) << 14 | (b[8] & 0x7F) << 7 | (b[9] & 0x7F));
            for (; pos + 4 <= b.Length; pos++)
            {
                if (b[pos] != 0xFF || (b[pos + 1] & 0xE6) != 0xE2) continue; // sync + Layer III
                bool mpeg1 = (b[pos + 1] & 0x18) == 0x18;
                int idx = b[pos + 2] >> 4;
                if (idx == 0 || idx == 15 || (b[pos + 2] & 0x0C) == 0x0C) continue;
                int kbps = mpeg1 ? Mpeg1Rates[idx] : Mpeg2Rates[idx];
                Duration = TimeSpan.FromSeconds((b.Length - pos) * 8.0 / (kbps * 1000));
                return;
            }
            throw new InvalidDataException("No MP3 frame found");
        }
    }

    /// <summary>Plays a short beep (a fixed-length tone) each time PlayTone is called.</summary>
    public class TonePlayer : AudioStreamPlayback
    {
        public TonePlayer() : this(TimeSpan.FromMilliseconds(500)) { }
        public TonePlayer(TimeSpan length) : base(false) { Duration = length; }
        public void PlayTone() { Stop(); Start(); }
    }

    public class VoiceInfo
    {
        public VoiceInfo(string name, string language) { Name = name; Language = language; }
        public string Name { get; private set; }
        public string Language { get; private set; }
        public override string ToString() { return Name; }
    }

    /// <summary>Speaks queued texts one after the other; each lasts as long as reading it aloud would.</summary>
    public class TextToSpeech : AudioStreamPlayback
    {
        static readonly VoiceInfo[] Voices = { new VoiceInfo("Silent", "en-US") };
        readonly Queue<string> texts = new Queue<string>();

        public TextToSpeech() : base(false) { Voice = Voices[0]; }

        public VoiceInfo Voice { get; private set; }
        public string CurrentText { get; private set; }
        /// <summary>Texts queued and not yet spoken.</summary>
        public IEnumerable<string> Texts { get { lock (texts) return texts.ToArray(); } }

        public static IEnumerable<VoiceInfo> GetAvailableVoices() { return Voices; }

        public void ChangeLanguage(string language, string voiceName = null)
        {
            foreach (var v in Voices)
                if ((voiceName == null || v.Name == voiceName) && (language == null || string.Equals(v.Language, language, StringComparison.OrdinalIgnoreCase))) Voice = v;
        }

        public void AddText(string text) { lock (texts) texts.Enqueue(text ?? ""); }
        public void AddAndStartText(string text) { AddText(text); Start(); }

        public override void Start()
        {
            if (IsStreaming) return;
            if (!NextPiece()) { Duration = TimeSpan.Zero; }
            base.Start();
        }

        public override void Stop() { lock (texts) texts.Clear(); base.Stop(); }

        protected override bool NextPiece()
        {
            lock (texts)
            {
                if (texts.Count == 0) { CurrentText = null; return false; }
                CurrentText = texts.Dequeue();
                Duration = SpeakingTime(CurrentText);
                return true;
            }
        }

        /// <summary>About 150 words a minute, a short pause for each sentence end, at least half a second.</summary>
        public static TimeSpan SpeakingTime(string text)
        {
            var words = text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Length;
            int stops = 0;
            foreach (var c in text) if (c == '.' || c == '?' || c == '!' || c == ',') stops++;
            return TimeSpan.FromMilliseconds(Math.Max(500, words * 400 + stops * 250));
        }
    }

    public static class SoundRecognizer
    {
        /// <summary>True when the file starts with a RIFF/WAVE header.</summary>
        public static bool IsWaveFile(string file)
        {
            try
            {
                using (var s = File.OpenRead(file))
                {
                    var head = new byte[12];
                    return s.Read(head, 0, 12) == 12 && Encoding.ASCII.GetString(head, 0, 4) == "RIFF" && Encoding.ASCII.GetString(head, 8, 4) == "WAVE";
                }
            }
            catch (IOException) { return false; }
            catch (UnauthorizedAccessException) { return false; }
        }
    }
}
