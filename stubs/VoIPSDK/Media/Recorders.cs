// Stand-in for the maker's SIP/media engine (VoIPSDK): wave, MP3 and MPEG-4 recorders
// (Ozeki.Media.MediaHandlers). Written from how this project's code uses them. Nothing is encoded: the wave
// recorder writes the PCM bytes it is given and pads with silence up to the time it was recording; the MP3
// recorder writes silent MPEG Layer III frames for the recorded time; the MPEG-4 recorder writes an MP4
// file whose movie header carries the recorded length.
using System;
using System.IO;
using System.Text;
using Ozeki.Media.Audio.Waveform.Formats;
using Ozeki.Media.MediaHandlers.Video;
using Ozeki.VoIP;

namespace Ozeki.Media.MediaHandlers
{
    /// <summary>Common timing of the recorders: Start/Stop, IsStreaming and the recorded length.</summary>
    public abstract class StreamRecorder : AudioHandler
    {
        readonly object sync = new object();
        DateTime startedAt;

        protected StreamRecorder(string file) { FileName = file; }

        public string FileName { get; private set; }
        public bool IsStreaming { get; private set; }
        public TimeSpan RecordedLength { get; private set; }

        public event EventHandler<EventArgs> Stopped;

        public void Start()
        {
            lock (sync)
            {
                if (IsStreaming || IsDisposed) return;
                IsStreaming = true;
                startedAt = DateTime.UtcNow;
                OnStart();
            }
        }

        public void Stop()
        {
            lock (sync)
            {
                if (!IsStreaming) return;
                IsStreaming = false;
                RecordedLength += DateTime.UtcNow - startedAt;
                OnStop(RecordedLength);
            }
            var h = Stopped; if (h != null) h(this, EventArgs.Empty);
        }

        public override void OnDataReceived(object sender, AudioData data)
        {
            lock (sync) if (IsStreaming && data != null && data.Data != null) OnData(data);
        }

        protected virtual void OnStart() { }
        protected virtual void OnData(AudioData data) { }
        protected abstract void OnStop(TimeSpan length);

        protected override void Dispose(bool disposing)
        {
            Stop();
            base.Dispose(disposing);
        }
    }

    public class WaveStreamRecorder : StreamRecorder
    {
        FileStream file;
        long dataBytes;

        public WaveStreamRecorder(string file) : this(file, new WaveFormat(8000, 16, 1)) { }
        public WaveStreamRecorder(string file, WaveFormat format) : base(file) { Format = format; }

        public WaveFormat Format { get; private set; }

        protected override void OnStart()
        {
            file = new FileStream(FileName, FileMode.Create, FileAccess.Write, FileShare.Read);
            file.Write(new byte[44], 0, 44);
            dataBytes = 0;
        }

        /// <summary>PCM in the recorder's own format is written as it comes; other data only counts as time.</summary>
        protected override void OnData(AudioData data)
        {
            var f = data.Format;
            if (f != null && (f.AudioCodecType == AudioType.PCM) && f.SampleRate == Format.SampleRate && f.Channels == Format.Channels && f.BitRate == Format.BitsPerSample)
            {
                file.Write(data.Data, 0, data.Data.Length);
                dataBytes += data.Data.Length;
            }
        }

        protected override void OnStop(TimeSpan length)
        {
            long want = (long)(length.TotalSeconds * Format.AverageBytesPerSecond);
            want -= want % Math.Max(1, Format.BlockAlign);
            var silence = new byte[4096];
            while (dataBytes < want)
            {
                int n = (int)Math.Min(silence.Length, want - dataBytes);
                file.Write(silence, 0, n);
                dataBytes += n;
            }
            file.Position = 0;
            WriteHeader(new BinaryWriter(file), Format, dataBytes);
            file.Dispose();
            file = null;
        }

        internal static void WriteHeader(BinaryWriter w, WaveFormat f, long dataBytes)
        {
            w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write((int)(36 + dataBytes)); w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
            w.Write(16); w.Write((short)1); w.Write((short)f.Channels); w.Write(f.SampleRate); w.Write(f.AverageBytesPerSecond);
            w.Write((short)f.BlockAlign); w.Write((short)f.BitsPerSample);
            w.Write(Encoding.ASCII.GetBytes("data")); w.Write((int)dataBytes);
            w.Flush();
        }
    }

    public class MP3StreamRecorder : StreamRecorder
    {
        public MP3StreamRecorder(string file) : this(file, new AudioFormat(8000, 1, 16)) { }
        public MP3StreamRecorder(string file, AudioFormat format) : base(file) { Format = format; }

        public AudioFormat Format { get; private set; }

        protected override void OnStart() { File.WriteAllBytes(FileName, new byte[0]); }

        /// <summary>MPEG-1 Layer III, 32 kbit/s, 32 kHz, mono: 144-byte frames of 1152 samples whose side info is all
        /// zero, so every granule decodes to silence.</summary>
        protected override void OnStop(TimeSpan length)
        {
            long frames = (long)Math.Ceiling(length.TotalSeconds * 32000 / 1152);
            var frame = new byte[144];
            frame[0] = 0xFF; frame[1] = 0xFB; frame[2] = 0x18; frame[3] = 0xC0;
            using (var f = new FileStream(FileName, FileMode.Create, FileAccess.Write))
                for (long i = 0; i < frames; i++) f.Write(frame, 0, frame.Length);
        }
    }

    /// <summary>Records a call's audio and video; Multiplex writes the MP4 file and raises MultiplexFinished.</summary>
    public class MPEG4Recorder : IDisposable
    {
        readonly DateTime created = DateTime.UtcNow;

        public MPEG4Recorder(string file)
        {
            FileName = file;
            AudioRecorder = new AudioTimer();
            VideoRecorder = new VideoFrameCounter();
        }

        public string FileName { get; private set; }
        public AudioHandler AudioRecorder { get; private set; }
        public VideoHandler VideoRecorder { get; private set; }

        public event EventHandler<VoIPEventArgs<bool>> MultiplexFinished;

        public void Multiplex()
        {
            bool ok;
            try
            {
                using (var w = new BinaryWriter(new FileStream(FileName, FileMode.Create, FileAccess.Write)))
                    WriteEmptyMovie(w, DateTime.UtcNow - created);
                ok = true;
            }
            catch (IOException) { ok = false; }
            catch (UnauthorizedAccessException) { ok = false; }
            var h = MultiplexFinished; if (h != null) h(this, new VoIPEventArgs<bool>(ok));
        }

        /// <summary>An ISO base media file: 'ftyp' and a 'moov' holding only the movie header (time scale 1000).</summary>
        static void WriteEmptyMovie(BinaryWriter w, TimeSpan length)
        {
            Action<int> be = v => w.Write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v });
            Action<string> tag = s => w.Write(Encoding.ASCII.GetBytes(s));
            be(20); tag("ftyp"); tag("isom"); be(512); tag("isom");
            be(8 + 108); tag("moov");
            be(108); tag("mvhd"); be(0); be(0); be(0); be(1000); be((int)length.TotalMilliseconds);
            be(0x00010000); w.Write((short)0x0001); w.Write(new byte[10]);
            int[] matrix = { 0x00010000, 0, 0, 0, 0x00010000, 0, 0, 0, 0x40000000 };
            foreach (var m in matrix) be(m);
            w.Write(new byte[24]); be(1);
        }

        public void Dispose() { AudioRecorder.Dispose(); VideoRecorder.Dispose(); }

        class AudioTimer : AudioHandler { }
    }
}

namespace Ozeki.Media.MediaHandlers.Video
{
    /// <summary>Sink for the video frames of a recording; it only counts them.</summary>
    public class VideoFrameCounter : VideoHandler
    {
        public long Frames { get; private set; }
        public override void OnDataReceived(object sender, VideoData data) { if (data != null) Frames++; }
    }
}
